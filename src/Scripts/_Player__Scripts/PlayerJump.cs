using UnityEngine;

public class PlayerJump : MonoBehaviour
{
    private float jumps = 2f;
    private bool jumpPressed;

    public Rigidbody rb;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Input is caught in Update so a press between physics steps is kept for FixedUpdate.
        if(!jumpPressed && (Input.GetKeyDown(KeyCode.Space) && jumps > 0))
        {
            jumpPressed = true;
        }
    }

    void FixedUpdate() {
        if(jumpPressed){
            jumpPressed = false;
            jumps -= 1;
            // Zeroing vertical speed first gives every jump, even one in the air, the same lift.
            rb.linearVelocity = new Vector3(rb.linearVelocity.x, 0, rb.linearVelocity.z);
            rb.AddForce(Vector3.up * 6f, ForceMode.Impulse);
        }
    }

    void OnCollisionEnter (Collision collision) {
        GameObject other = collision.gameObject;
        if(other.CompareTag("Ground"))
        {
            // Touching ground restores two jumps, one from the ground and one in the air.
            jumps = 2;
        }
    }
}
