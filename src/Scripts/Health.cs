/*
 * Integer health with a slider and a gradient-coloured bar. Each collision with an object on layer
 * 9 destroys that object and removes one point, and reaching zero ends the game through
 * GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    public int maxHealth = 10;
    public int currentHealth;
    public Slider healthBar;
    public Image healthBarImage;
    public Gradient healthGradient;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = maxHealth;
        // Zero damage just redraws the bar at full health.
        TakeDamage(0);
    }

    void TakeDamage(int amount)
    {
        currentHealth -= amount;
        if (currentHealth <= 0)
        {
            GameManager.Instance.GameOver();
        }

        // For example, 7 of 10 gives 0.7 for both the slider and the gradient colour.
        float normalizedHealth = (float)currentHealth / maxHealth;
        healthBar.value = normalizedHealth;
        healthBarImage.color = healthGradient.Evaluate(normalizedHealth);
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.layer == 9)
        {
            Destroy(col.gameObject);
            TakeDamage(1);
        }
    }
}
