/*
 * Damageable target that starts with 500 health. TakeDamage clamps health at zero and updates the
 * optional slider. At zero it reports the level finished to GameManager, hides the bar and lets
 * HouseDestroy collapse the house.
 */
using UnityEngine;
using UnityEngine.UI;

public class Home2 : MonoBehaviour
{
    public float maxHealth = 500f;
    private float currentHealth;
    public Slider healthBar;
    public HouseDestroy hd;
    

    void Start()
    {
        
        currentHealth = maxHealth;
        UpdateHealthBar();
    }

    public void TakeDamage(float damageAmount)
    {
        currentHealth -= damageAmount;
        currentHealth = Mathf.Max(currentHealth, 0);
        UpdateHealthBar();

        if (currentHealth <= 0)
        {
            // Hits after reaching zero repeat this block, and GameManager's guard ignores the
            // extra GameFinished calls.
            GameManager.Instance.GameFinished();

            if(healthBar != null)
            healthBar.gameObject.SetActive(false);
            hd.DestroyHouse();
        }
    }

    void UpdateHealthBar()
    {
        // For example, 250 of 500 sets the slider to 0.5.
        float healthPercentage = currentHealth / maxHealth;
        

        if(healthBar != null)
        {
        healthBar.value = healthPercentage;
        }
    }

    void DestroyHome()
    {
        Debug.Log("Home destroyed!");
        Destroy(gameObject);
    }
}
