using UnityEngine;

public class MouseSpeed : MonoBehaviour
{
    private float mouseSpeed;
    private float maxSpeed;

    private Vector3 mouseDelta = Vector3.zero;
    private Vector3 lastMousePosition = Vector3.zero;
    void Start()
    {
        lastMousePosition = Input.mousePosition;
    }

    private readonly float timeToReset = 0.2f;
    private float dropTimer = 0.2f;
    void Update()
    {
        // Measured in screen pixels, so speeds are pixels per second and depend on resolution.
        mouseDelta = Input.mousePosition - lastMousePosition;
        // A zero deltaTime frame would divide by zero.
        float currentSpeed = mouseDelta.magnitude / Time.deltaTime;

        // Update the maximum speed if the current speed exceeds it
        if (currentSpeed > maxSpeed)
        {
            maxSpeed = currentSpeed;
            dropTimer = timeToReset; // Reset the speed-drop timer
        }
        else
        {
            // Handle the speed-drop timer
            dropTimer -= Time.deltaTime;
            if (dropTimer <= 0f)
            {
                // Reset the maximum speed to the current speed after the delay
                maxSpeed = currentSpeed;
                dropTimer = timeToReset;
            }
        }

        // Set the public variable to the maximum speed
        mouseSpeed = maxSpeed;

        // Update hte last mouse position
        lastMousePosition = Input.mousePosition;
    }

    public float GetMouseSpeed()
    {
        return mouseSpeed;
    }

    public bool IsMovingLeftToRight()
    {
        // No horizontal movement counts as left-to-right.
        return mouseDelta.x >= 0; // Returns true if moving left to right, otherwise false
    }
}
