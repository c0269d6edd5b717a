using UnityEngine;
using Tymski;

// Makes an event for the done button in the scaling scene. When triggered, instantiates a UI panel.
public class DoneScalingButton : MonoBehaviour
{
    public GameObject confirmUIPrefab;
    ScalingSceneManager sceneManager;
    [SerializeField]
    private SceneReference hubScene; // Reference to the hub scene
    PlayerInventory playerInventory;

    private void Start()
    {
        // References are fetched here and handed to each panel, as the panel does no lookups
        // itself.
        sceneManager = FindObjectOfType<ScalingSceneManager>();
        playerInventory = FindObjectOfType<PlayerInventory>();
    }

    public void OnDoneButtonClick()
    {
        Debug.Log("Done button clicked!");
        // Instantiate the confirmation UI prefab
        GameObject confirmUI = Instantiate(confirmUIPrefab, transform.parent);

        // Get the script from the instantiated prefab to pass references
        if (confirmUI.TryGetComponent<ConfirmDoneUI>(out var confirmUIScript))
        {
            // The panel needs these references before any button is clicked, since it never looks
            // them up.
            confirmUIScript.Initialize(sceneManager, playerInventory, hubScene);
        }
        else
        {
            Debug.LogWarning("ConfirmDoneUI script not found on the instantiated ConfirmUI prefab.");
        }
    }
}
