/*
 * Reads directional input each frame into a normalized direction, and FixedUpdate turns that
 * direction into the rigidbody's velocity. It also turns the object toward that direction at a
 * capped rate. F2 swaps between two input axis pairs, and Escape toggles the pause menu and the
 * time scale.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    private Rigidbody2D rb;
    private Vector2 playerDirection;
    /// <summary>
    /// Chooses which axis pair PMovement reads; true means Horizontal and Vertical.
    /// </summary>
    private bool DControl = true;
    public GameObject OBJPauseMenu;
    private bool isPaused = false;

    [SerializeField] private float rotationSpeed;
    [SerializeField] private float playerSpeed;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        CheckMovementType();
        PMovement();
        Rotation();
        PauseMenu();
    }
    private void FixedUpdate()
    {
        rb.velocity = new Vector2(playerDirection.x * playerSpeed,
            playerDirection.y * playerSpeed);
    }

    void CheckMovementType()
    {
        if(Input.GetKeyDown(KeyCode.F2) && DControl == true)//Arrow keys
        {
            DControl = false;
        }
        else if(Input.GetKeyDown(KeyCode.F2) && DControl == false)//WASD
        {
            DControl = true;
        }
    }

    void PMovement()
    {
        if(DControl == true){
            float x = Input.GetAxisRaw("Horizontal");
            float y = Input.GetAxisRaw("Vertical");

            // Normalizing keeps diagonal speed equal to straight speed: (1,1) becomes about
            // (0.71,0.71).
            playerDirection = new Vector2(x, y).normalized;
        }
        else if(DControl == false){
            float x = Input.GetAxisRaw("Horizontal-WASZ");
            float y = Input.GetAxisRaw("Vertical-WASZ");

            playerDirection = new Vector2(x, y).normalized;
        }
    }

    void Rotation()
    {
        if (playerDirection != Vector2.zero)
        {
            // With forward as the view axis and the direction as up, the object's local up points
            // along the movement.
            Quaternion r = Quaternion.LookRotation(Vector3.forward, playerDirection);

            // RotateTowards caps each step at the given angle, so rotationSpeed is in degrees per
            // second.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, r, rotationSpeed * Time.deltaTime);
        }
    }
    void PauseMenu()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && isPaused == false)
        {
            OBJPauseMenu.SetActive(true);
            isPaused = true;
            Time.timeScale = 0;
        }
        else if(Input.GetKeyDown(KeyCode.Escape) && isPaused == true)
        {
            OBJPauseMenu.SetActive(false);
            isPaused = false;
            Time.timeScale = 1;
        }
    }
}
