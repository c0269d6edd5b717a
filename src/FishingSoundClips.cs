using UnityEngine;

public class FishingSoundClips : MonoBehaviour
{
    public AudioClip splash;
    public AudioClip pulloutSplash;
    public AudioSource audioSource;
    HookLauncher hookLauncher;

    /// <summary>
    /// Listens to the HookLauncher under the same parent. Firing plays the splash, and returning to
    /// idle plays the pull-out splash.
    /// </summary>
    void Start()
    {
        hookLauncher = transform.parent.GetComponentInChildren<HookLauncher>();
        hookLauncher.enterFiringStateEvent.AddListener(playsplashSound);
        hookLauncher.enterIdleStateEvent.AddListener(playPullSplashSound);
        // Replaces any inspector-assigned source with this object's own AudioSource.
        audioSource = gameObject.GetComponent<AudioSource>();

    }


    /// <summary>
    /// Listeners are removed while this object is disabled and added back when it is re-enabled.
    /// On the first enable the launcher is not yet found, and Start adds them.
    /// </summary>
    private void OnEnable()
    {
        if (hookLauncher == null) { return; }
        hookLauncher.enterFiringStateEvent.AddListener(playsplashSound);
        hookLauncher.enterIdleStateEvent.AddListener(playPullSplashSound);
    }

    private void OnDisable()
    {
        hookLauncher.enterFiringStateEvent.RemoveListener(playsplashSound);
        hookLauncher.enterIdleStateEvent.RemoveListener(playPullSplashSound);

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void playsplashSound()
    {
        
        audioSource.PlayOneShot(splash);
    }

    void playPullSplashSound()
    {
        
        audioSource.PlayOneShot(pulloutSplash);
    }
    private void OnDestroy()
    {
        hookLauncher.enterFiringStateEvent.RemoveListener(playsplashSound);
        hookLauncher.enterIdleStateEvent.RemoveListener(playPullSplashSound);
    }
}
