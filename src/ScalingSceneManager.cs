using UnityEngine;
using FMODUnity;

public class ScalingSceneManager : MonoBehaviour
{
    private FishItem fish;  // The fish being scaled

    public int totalValue = 0;
    public FishItem defaultFish;
    private PlayerInventory playerInventory;
    private int numOfScales;

    // start animation
    private GameObject instantiatedFish; // The instantiated fish prefab
    /// <summary>
    /// Fish slides up from y = -10 to y = 0 over one second, at z = 4.
    /// </summary>
    private Vector3 targetPosition = new Vector3(0, 0, 4); // The final position for the animation
    private Vector3 startPosition;
    readonly private float animationDuration = 1f; // The duration of the animation in seconds
    private float elapsedTime = 0f;

    [SerializeField] private EventReference[] squishSounds;
    private bool hasPlayedSquishSound = false;

    void Start()
    {
        playerInventory = FindObjectOfType<PlayerInventory>();

        // Load the next unscaled fish from the player's inventory.
        if (fish == null)
        {
            // The fish is pulled from the inventory here, so each scene load consumes the next
            // unscaled one.
            if (playerInventory != null)
            {
                fish = playerInventory.getNextUnScaledFish();
            }

            // This is for testing the scene by itself, not when played from the full loop
            if (fish == null)
            {
                // Fallback to default fish
                fish = defaultFish;
                Debug.LogWarning("No fish found in inventory. Using default fish for testing.");
            }
        }

        // Instantiate the scale prefab attached to the FishItem
        if (fish != null && fish.scalingPrefab != null)
        {
            startPosition = new Vector3(0, -10, 4);
            instantiatedFish = Instantiate(fish.scalingPrefab, startPosition, Quaternion.identity);

            // Find the "Scales" object inside the instantiated fish prefab
            Transform scalesObject = instantiatedFish.transform.Find("scales");
            if (scalesObject != null)
            {
                // Counts direct children of "scales", so nested objects must not be added there.
                numOfScales = scalesObject.childCount;
            }
            else
            {
                Debug.LogError("Scales object not found in the fish prefab.");
            }
        }
        else
        {
            Debug.LogError("Fish prefab is missing in the FishItem ScriptableObject.");
        }

        // Set the height of the camera based on the fish
        SetCameraSize(fish.camSize);
        // Value restarts per load; scales can only add after their 1.2 s delay.
        totalValue = 0;
    }

    void Update()
    {
        // Animate the fish moving to the center of the screen
        if (instantiatedFish != null && elapsedTime < animationDuration)
        {
            elapsedTime += Time.deltaTime;
            // t grows by frame time; t above 1 on the last frame is clamped by Lerp.
            float t = elapsedTime / animationDuration;

            // Lerp the position from startPosition to targetPosition
            instantiatedFish.transform.position = Vector3.Lerp(startPosition, targetPosition, t);
        }
        else if (!hasPlayedSquishSound)
        {
            // Play the squish sound only once
            RuntimeManager.PlayOneShot(squishSounds[Random.Range(0, squishSounds.Length)], transform.position);
            hasPlayedSquishSound = true; // Ensure the sound isn't played again
        }
    }
    
    
    // Sets the camera orthographic size
    private void SetCameraSize(float size)
    {
        Camera.main.orthographicSize = size;
    }

    public int GetFishScaleDurability()
    {
        return fish.scaleDurability;
    }

    public int GetFishScaleValue()
    {
        return fish.scaleValue;
    }

    public int GetNumOfScales()
    {
        // Despite the name, this is the maximum obtainable value, e.g. 40 scales at 3 each gives
        // 120.
        return numOfScales * fish.scaleValue;
    }

    public int GetTotalValue()
    {
        return totalValue;
    }
    
    public string GetHelpText()
    {
        return fish.helpText;
    }

    public string GetFishName()
    {
        return fish.fishName;
    }
    
    public void SetFishScaledValue()
    {
        if (fish == null) return;

        fish.scaled = true;
        // A fish is never worth less than 5, even with no scales removed.
        fish.value = Mathf.Max(totalValue, 5); // Ensure value is at least 5
        
        if (playerInventory != null)
        {
            // Called on leaving, so the same fish is added again if this runs twice.
            playerInventory.AddScaledFish(fish);
        }
    }
    
    public void IncrementTotalValue()
    {
        totalValue += fish.scaleValue;
    }
}
