/*
 * Confirmation panel shown after scaling a fish. Initialize must run once, with the scene manager,
 * inventory and hub scene, before any button is clicked, because all three click handlers use
 * those references. Return to Boat always records the current fish as scaled and loads the hub.
 * Next Fish does the same but reloads the active scene, and only while unscaled fish remain. Back
 * just closes the panel. Every handler destroys the panel's own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Tymski;

public class ConfirmDoneUI : MonoBehaviour
{
    public Button returnToBoatButton;
    public Button nextFishButton;
    public Button backButton;
    private ScalingSceneManager sceneManager;
    private PlayerInventory playerInventory;
    private SceneReference hubScene;

    // Call this to assign references after instantiation
    public void Initialize(ScalingSceneManager sceneManager, PlayerInventory playerInventory, SceneReference hubScene)
    {
        this.sceneManager = sceneManager;
        this.playerInventory = playerInventory;
        this.hubScene = hubScene;

        // Next Fish is offered only when another unscaled fish waits and the scaled list is still
        // below maxFishInInventory; with a max of 5 and 5 scaled fish it stays hidden.
        if (playerInventory != null && playerInventory.UnscaledHasFish() && playerInventory.GetScaledFishList().Count < playerInventory.maxFishInInventory)
        {
            nextFishButton.gameObject.SetActive(true);
        }
        else
        {
            nextFishButton.gameObject.SetActive(false);
        }

        returnToBoatButton.onClick.AddListener(OnReturnToBoat);
        nextFishButton.onClick.AddListener(OnNextFish);
        backButton.onClick.AddListener(OnBack);
    }

    private void OnReturnToBoat()
    {
        Debug.Log("Return to Boat clicked!");
        sceneManager.SetFishScaledValue();
        UnityEngine.SceneManagement.SceneManager.LoadScene(hubScene);
        Destroy(gameObject);
    }

    private void OnNextFish()
    {
        if (playerInventory != null && playerInventory.UnscaledHasFish())
        {
            Debug.Log("Next Fish clicked!");
            sceneManager.SetFishScaledValue();

            // Get the current scene name at runtime
            string currentSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            // Reload the current scene
            UnityEngine.SceneManagement.SceneManager.LoadScene(currentSceneName);
        }
        Destroy(gameObject);
    }
    
     private void OnBack()
    {
        Debug.Log("Back clicked!");
        Destroy(gameObject);
    }
}
