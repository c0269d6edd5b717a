using FMOD.Studio;
using UnityEngine;

/// <summary>
/// Plays one reeling sound at a time, driven by HookLauncher states. Each new sound first fades out
/// and releases the previous instance.
/// </summary>
public class FishingSoundManger : MonoBehaviour
{
    public FMODUnity.EventReference reelingSound;
    public FMODUnity.EventReference reelingDropSound;
    private FMOD.Studio.EventInstance reeelingSoundEventInstance;
    HookLauncher hookLauncher;
    // Start is called before the first frame update

    void Start()
    {
        hookLauncher = transform.parent.GetComponentInChildren<HookLauncher>();
        hookLauncher.enterFiringStateEvent.AddListener(PlayReelIn);
        hookLauncher.enterIdleStateEvent.AddListener(stopSounds);
        hookLauncher.enterRetractStateEvent.AddListener(PlayRetractSound);
    }
    private void OnDestroy()
    {
        hookLauncher.enterFiringStateEvent.RemoveListener(PlayReelIn);
        hookLauncher.enterIdleStateEvent.RemoveListener(stopSounds);
        hookLauncher.enterRetractStateEvent.RemoveListener(PlayRetractSound);
        // Stops the current reeling sound so it does not keep playing after this object is gone.
        stopSounds();
    }
    void Update()
    {
        
    }

    /// <summary>
    /// Retracting plays reelingSound and firing plays reelingDropSound. Both reuse the single
    /// instance field after stopping it.
    /// </summary>
    private void PlayRetractSound()
    {
        stopSounds();
        reeelingSoundEventInstance = FMODUnity.RuntimeManager.CreateInstance(reelingSound);
        reeelingSoundEventInstance.start();
    }

    private void PlayReelIn()
    {
        stopSounds(); //we want to stop the outbound reeling sound before a reel in plays
        reeelingSoundEventInstance = FMODUnity.RuntimeManager.CreateInstance(reelingDropSound);
        reeelingSoundEventInstance.start();
    }

    private void stopSounds()
    {
        
        reeelingSoundEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        reeelingSoundEventInstance.release();
    }
}
