using Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public Transform startingPoint;
    HookLauncher hookLauncher;
    public InGameButton inGameButton;

    /// <summary>
    /// Moves the camera only on a fresh launch. When this scene is reloaded during a running
    /// session, the camera is left where it is.
    /// </summary>
    void Start()
    {
        hookLauncher = GameObject.FindWithTag("PlayerBoat").GetComponentInChildren<HookLauncher>();

        // Main Menu might be loaded back into when the player dies, in which case we don't need to do anything
        if (PlayerStats.Instance.inGame)
            return;

        CameraManager.Instance.ChangeCameraTarget(startingPoint, CinemachineBlendDefinition.Style.Linear, 1);
    }

    void Update()
    {
        // Don't show start new game UI if we're already in a gameplay session
        if (Keyboard.current.anyKey.isPressed ||
            Mouse.current.leftButton.isPressed ||
            Mouse.current.rightButton.isPressed ||
            PlayerStats.Instance.inGame)
        {
            // Any key or mouse button starts play. Setting inGame makes a later reload skip
            // straight here, and deactivating this object stops further Update calls.
            hookLauncher.setLauncherState(HookLauncher.HookLauncherState.Idle);
            PlayerStats.Instance.inGame = true;
            inGameButton.EnableMenu();
            gameObject.SetActive(false);
        }
    }
}
