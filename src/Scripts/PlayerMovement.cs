/*
 * Moves the player back and forth between two x limits while a level is being played. While Space
 * is held, the player stands still and damages the current level's Home instead. It reads the
 * GameState and the current Home from GameManager every frame and sets the Animator's isMoving
 * flag.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 5f;
    private bool moveRight = true;
    public float leftLimit = -10f;
    public float rightLimit = 10f;

    Animator animator;
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {

        // During the intro, game over or game finished, the player neither moves nor attacks.
        if (GameManager.Instance.gameState != GameState.Level1 && GameManager.Instance.gameState != GameState.Level2 && GameManager.Instance.gameState != GameState.Level3)
        {
            return;

        }
        bool isMoving = true;

        if (Input.GetKey(KeyCode.Space))
        {
            isMoving = false;
            animator.SetBool("isMoving", false);

            Home home = GameManager.Instance.GetCurrentHome();
            Debug.Log(home == null);
            if(home != null)
            {
                // Damage is dealt once per frame, so how long a 100-health Home lasts depends on
                // the frame rate.
                home.TakeDamage(1); // Deal 1 damage at a time      
            }
        }
        else
        {
            isMoving = true;

            Vector3 moveDirection = moveRight ? Vector3.right : Vector3.left;
            transform.Translate(moveDirection * moveSpeed * Time.deltaTime);

            // Apply limits
            float clampedX = Mathf.Clamp(transform.position.x, leftLimit, rightLimit);
            // Clamping lands an overshoot exactly on the limit so the check below turns the player
            // around; for example, x 10.03 with rightLimit 10 becomes 10 and the player heads
            // left.
            transform.position = new Vector3(clampedX, transform.position.y, transform.position.z);

            if (transform.position.x <= leftLimit || transform.position.x >= rightLimit)
            {
                moveRight = !moveRight;
            }
        }

        animator.SetBool("isMoving", isMoving);
    }
}
