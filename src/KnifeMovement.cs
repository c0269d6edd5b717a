using UnityEngine;
using FMODUnity;

public class KnifeMovement : MonoBehaviour
{
    private Knife knife;
    private readonly float soundCooldown = 2.5f; // Cooldown time in seconds
    MouseSpeed mouseSpeedScript;

    int knifeDamage;
    int knifeMaxSpeed;
    float lastMovementSoundTime = 0f;
    float lastScrapeSoundTime = 0f;

    void Start()
    {
        // Get the mouse speed script
        mouseSpeedScript = FindObjectOfType<MouseSpeed>();
        Debug.Log(knife != null ? $"Knife is set: {knife.DisplayName}" : "Knife is null!");
        Debug.Log(knife != null ? $"Knife is set: {knife.movementSound}" : "Knife is null!");
    }

    void Update()
    {
        // Do not move or play sounds while the confirm UI is open
        if (GameObject.Find("ConfirmUI(Clone)") != null)
        {
            return;
        }

        // Move with mouse position
        Vector3 mouseScreenPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Camera z from ScreenToWorldPoint would otherwise put the knife at the camera plane.
        mouseScreenPosition.z = 0f; // Ensure it stays at the same z depth
        transform.position = mouseScreenPosition;

        // Play sound if the knife is moving fast
        if (mouseSpeedScript.GetMouseSpeed() > knife.maxSpeed && Time.time >= lastMovementSoundTime + soundCooldown)
        {
            RuntimeManager.PlayOneShot(knife.movementSound, transform.position);
            lastMovementSoundTime = Time.time; // Update the last played time
        }
    }


    // Collision with scales
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent<ScaleHealth>(out var scaleHealthScript)) {
            // Broken scales give no scrape sound, matching the absence of damage on them.
            if (!scaleHealthScript.GetIsBroken() && Time.time >= lastScrapeSoundTime + soundCooldown) {
                RuntimeManager.PlayOneShot(knife.scrapeSound, transform.position);
                lastScrapeSoundTime = Time.time; // Update the last played time
            }
        }
    }
    
    // Other functions
    public void SetKnife(Knife newKnife)
    {
        knife = newKnife;
        Debug.Log($"Knife set: {knife.DisplayName} with speed {knife.maxSpeed} and damage {knife.damage}");
    }

    public void SetKnifeDamage(int damage)
    {
        knifeDamage = damage;
    }

    public void SetKnifeSpeed(int speed)
    {
        knifeMaxSpeed = speed;
    }

    public int GetKnifeDamage()
    {
        return knifeDamage;
    }

    public int GetKnifeSpeed()
    {
        return knifeMaxSpeed;
    }

    public float GetMouseSpeed()
    {
        if (mouseSpeedScript == null)
        {
            // A missing tracker reports zero speed, so scales never crack from speed.
            return 0;
        }
        else
        {
            return mouseSpeedScript.GetMouseSpeed();
        }

    }
    
    public bool MoveLeftToRight()
    {
        if (mouseSpeedScript == null)
        {
            // Default
            return true;
        }
        else
        {
            // Return false if moving to the left
            return mouseSpeedScript.IsMovingLeftToRight();
        }
    }
}
