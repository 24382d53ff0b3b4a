/*
 * Moves the player's rigidbody across the ground relative to the camera. Update turns input into a
 * smoothed velocity, and FixedUpdate applies it while keeping the vertical speed. A player who
 * falls below y = -10 is respawned.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    private float jumps = 2f;
    public float moveSpeed = 6f;
    private bool jumpPressed;
    private bool sprinting;
    public float sprintSpeed = 2f;
    private Vector3 currentVelocity;
    public float movementSmoothing = 0.1f; 
    public Rigidbody rb;
    public Transform cameraTransform;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        sprinting = Input.GetKey(KeyCode.LeftShift);

        float horiz = Input.GetAxisRaw("Horizontal");
        float vert = Input.GetAxisRaw("Vertical");

        Vector3 moveDir = cameraTransform.right * horiz + cameraTransform.forward * vert;
        moveDir.y = 0;
        // Setting y to zero and normalizing keeps diagonal input from moving faster than straight
        // input; with no input the vector stays zero.
        moveDir.Normalize();

        Vector3 vel = moveDir * moveSpeed;

        // At the default 0.1, each frame closes a tenth of the gap to the target velocity, so how
        // fast speed changes depends on frame rate.
        currentVelocity = Vector3.Lerp(currentVelocity, vel, movementSmoothing);
    }

    void FixedUpdate() {
        if(sprinting) {
            // sprintSpeed is a multiplier, so the defaults give 6 times 2, or 12 units per second.
            rb.linearVelocity = new Vector3(currentVelocity.x * sprintSpeed, rb.linearVelocity.y, currentVelocity.z * sprintSpeed);
        } else {
            rb.linearVelocity = new Vector3(currentVelocity.x, rb.linearVelocity.y, currentVelocity.z);
        }

        if(rb.transform.position.y < -10)
        {
            rb.linearVelocity = Vector3.zero;
            rb.transform.position = new Vector3(0, 1, 0);
        }
    }

    void OnCollisionStay (Collision collision) {
        GameObject other = collision.gameObject;
        if(other.CompareTag("Ground"))
        {
            jumps = 2;
        }
    }
}
