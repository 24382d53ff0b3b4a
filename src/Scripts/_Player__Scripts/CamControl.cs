using UnityEngine;

public class CamControl : MonoBehaviour
{
    public float mouseSensitivity = 10f;
    public Transform cameraTransform;
    public float verticalClampD = 65f;
    public float verticalClampU = 80f;

    private float verticalRotation;
    private float horizontalRotation;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        float horiz = Input.GetAxis("Mouse X") * mouseSensitivity;
        // Vertical look uses 70% of the horizontal sensitivity.
        float vert = Input.GetAxis("Mouse Y") * mouseSensitivity * 0.7f;

        // Subtracting makes mouse-up look up. Pitch stays within -verticalClampD to
        // verticalClampU, e.g. -65 to 80 degrees.
        verticalRotation = verticalRotation - vert;
        verticalRotation = Mathf.Clamp(verticalRotation, -verticalClampD, verticalClampU);
        horizontalRotation += horiz;
    }

    private void FixedUpdate() {
        // The camera follows this object's position and rotation without being parented to it.
        cameraTransform.localRotation = Quaternion.Euler(verticalRotation, horizontalRotation, 0);
        cameraTransform.position = transform.position;
    }
}
