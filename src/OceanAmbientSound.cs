/*
 * Plays above-water ambience and music from Start and swaps them for the below-water pair when the
 * hook launcher fires. It swaps back when the launcher goes idle, with a splash one-shot each way.
 * The launcher is found under the object tagged PlayerBoat. If it is lost, Update looks for it
 * again, but only while the active scene is named "Hub World". OnDestroy fades out and releases
 * both current instances.
 */
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OceanAmbientSound : MonoBehaviour
{
    public HookLauncher HookLauncher;
    [Header("Hook Splash")]
    public EventReference hookSplashIn;
    public EventReference hookSplashOut;
    [Header("Ocean")]
    public EventReference ambientSoundAbove;
    public EventReference musicAbove;
    public EventReference ambientSoundBelow;
    public EventReference musicBelow;
    private FMOD.Studio.EventInstance MusicEvent;
    private FMOD.Studio.EventInstance ambientEventInstance;

    // Start is called before the first frame update
    void Start()
    {
        // Subscribing first means the first idle or firing event after start already switches
        // sounds.
        FindHookLauncher();
        ambientEventInstance = FMODUnity.RuntimeManager.CreateInstance(ambientSoundAbove);
        ambientEventInstance.start();
        MusicEvent = FMODUnity.RuntimeManager.CreateInstance(musicAbove);
        MusicEvent.start();
    }

    void Update()
    {
        // Unity's == reports a destroyed component as null, so this also catches a launcher
        // removed with its boat.
        if (HookLauncher == null)
        {
            Scene activeScene = SceneManager.GetActiveScene();
            if(activeScene.name == "Hub World")
            {
                Debug.LogWarning("HookLauncher is null, reacquiring...");
                FindHookLauncher();
            }
            
        }
    }

    private void FindHookLauncher()
    {
        // GetComponentInChildren returns null when no launcher is found; then no listeners are
        // added and Update keeps retrying.
        HookLauncher = GameObject.FindWithTag("PlayerBoat").GetComponentInChildren<HookLauncher>();
        if (HookLauncher != null)
        {
            // Idle means the hook is out of the water, so it maps to the above-water set; firing
            // maps to underwater.
            HookLauncher.enterIdleStateEvent.AddListener(playAbovewater);
            HookLauncher.enterFiringStateEvent.AddListener(playUnderwater);
        }
    }

    /// <summary>
    /// Each swap fades out and releases the old instances before starting new ones, so the fields
    /// always hold the newest ambience and music. The splash is a one-shot placed at this object.
    /// </summary>
    void playUnderwater()
    {
        FMODUnity.RuntimeManager.PlayOneShot(hookSplashIn, transform.position);
        ambientEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        ambientEventInstance.release();
        ambientEventInstance = FMODUnity.RuntimeManager.CreateInstance(ambientSoundBelow);
        ambientEventInstance.start();
        MusicEvent.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        MusicEvent.release();
        MusicEvent = FMODUnity.RuntimeManager.CreateInstance(musicBelow);
        MusicEvent.start();
    }

    void playAbovewater()
    {
        FMODUnity.RuntimeManager.PlayOneShot(hookSplashOut, transform.position);
        ambientEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        ambientEventInstance.release();
        ambientEventInstance = FMODUnity.RuntimeManager.CreateInstance(ambientSoundAbove);
        ambientEventInstance.start();
        MusicEvent.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        MusicEvent.release();
        MusicEvent = FMODUnity.RuntimeManager.CreateInstance(musicAbove);
        MusicEvent.start();
    }

    /// <summary>
    /// Stopping here keeps the looping ambience and music from playing on after this object is
    /// gone.
    /// </summary>
    private void OnDestroy()
    {
        ambientEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        ambientEventInstance.release();
        MusicEvent.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        MusicEvent.release();
    }
}
