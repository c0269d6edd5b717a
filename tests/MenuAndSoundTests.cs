/*
 * Covers the start from the main menu, the sounds tied to the hook launcher's states, the Trigger
 * event, the seagull spawner's limits, and a second load of Hub World. Sound goes through
 * FMODUnity.RuntimeManager: Playing is compared as the set of running events, Played is searched
 * as the events started so far, and Instances is a count.
 */
using System.Linq;
using Cinemachine;
using StandIn;
using UnityEngine;
using Xunit;
using static FMODUnity.RuntimeManager;

public class MenuAndSoundTests : GameTest
{
    private static HookLauncher Launcher => Find<HookLauncher>("HookLauncher");

    [Fact]
    public void AnyKeyAtTheMainMenuStartsPlay()
    {
        // The starting point is read while the Main Menu still exists, since StartPlay removes it
        // and the camera must then follow this transform.
        Transform startingPoint = Find<MainMenu>("Main Menu").startingPoint;
        StartPlay();

        Assert.True(PlayerStats.Instance.inGame);
        Assert.NotNull(GameObject.Find("HUD"));
        Assert.Null(GameObject.Find("Main Menu"));
        Assert.Same(startingPoint, Find<CinemachineVirtualCamera>("Virtual Camera").Follow);
        Assert.Equal(CinemachineBlendDefinition.Style.Linear, Find<CinemachineBrain>("Main Camera").m_DefaultBlend.m_Style);
    }

    [Fact]
    public void HookStatesSwapTheOceanAndReelSounds()
    {
        // Sorting makes only which events run matter, not the order they started in.
        Assert.Equal(new[] { "event:/Music/Above Water", "event:/Ocean/Ambience Above" }, Playing.OrderBy(p => p));
        Launcher.setLauncherState(HookLauncher.HookLauncherState.Firing);
        // Firing swaps both above-water events for below-water ones and adds the reel drop, and
        // Retract adds the reeling sound.
        Assert.Equal(new[] { "event:/Music/Below Water", "event:/Ocean/Ambience Below", "event:/Reel/Drop" }, Playing.OrderBy(p => p));
        Launcher.setLauncherState(HookLauncher.HookLauncherState.Retract);
        Assert.Contains("event:/Reel/Reeling", Playing);
        Launcher.setLauncherState(HookLauncher.HookLauncherState.Idle);

        Assert.Equal(new[] { "event:/Music/Above Water", "event:/Ocean/Ambience Above" }, Playing.OrderBy(p => p));
        Assert.Contains("event:/Hook/Splash In", Played);
        // Splash In was started during the cycle, and the last hook event started is Splash Out.
        Assert.Equal("event:/Hook/Splash Out", Played.Last(p => p.StartsWith("event:/Hook")));
        // The FishingSoundClips AudioSource keeps its own record apart from FMOD: one splash, then
        // one pullout splash.
        Assert.Equal(new[] { "splash", "pullout splash" }, Find<AudioSource>("FishingSoundClips").Played);

        // Only the playing ocean pair is held; it is stopped and freed with its object.
        Assert.Equal(2, Instances);
        Object.Destroy(Object.FindObjectOfType<OceanAmbientSound>());
        Host.Frame(1f / 60);
        Assert.Empty(Playing);
        Assert.Equal(0, Instances);
    }

    [Fact]
    public void TriggerRunEventCallsItsListener()
    {
        Trigger trigger = new GameObject("Trigger").AddComponent<Trigger>();
        int calls = 0;
        trigger.triggerEvent.AddListener(() => calls++);

        trigger.runEvent();

        Assert.Equal(1, calls);
    }

    [Fact]
    public void SpawnerKeepsWithinItsMaximumAndBoxAndRefillsAFreedSlot()
    {
        GameObjectSpawner spawner = Find<GameObjectSpawner>("Seagull Spawner");
        Bounds box = spawner.GetComponent<BoxCollider2D>().bounds;
        // Seagulls are found through their SpriteRenderers by the name given to clones.
        GameObject[] Spawned() => Object.FindObjectsOfType<SpriteRenderer>().Select(s => s.gameObject).Where(o => o.name == "Seagull(Clone)").ToArray();

        // Twenty seconds lets the spawner reach its cap, and each seagull must lie inside the
        // spawner's box, edges included.
        Host.Run(20);
        Assert.Equal(spawner.maximumInstance, Spawned().Length);
        Assert.All(Spawned(), o => Assert.True(o.transform.position.x >= box.min.x && o.transform.position.x <= box.max.x
            && o.transform.position.y >= box.min.y && o.transform.position.y <= box.max.y));

        // The timer ran down while at the cap, so the freed slot is filled at once.
        GameObject destroyed = Spawned()[0];
        Object.Destroy(destroyed);
        Host.Run(0.1f);
        Assert.Equal(spawner.maximumInstance, Spawned().Length);
        Assert.DoesNotContain(destroyed, Spawned());
    }

    [Fact]
    public void HubWorldLoadedAgainDuringPlaySkipsTheCameraMoveAndReconnectsTheOcean()
    {
        StartPlay();
        // A second load of Hub World during play sets no follow target, brings back no menu and
        // keeps the HUD. The new ocean sound is linked to the new launcher, and Firing proves it
        // by switching the ambience.
        Load("Hub World");
        Host.Run(0.1f);

        Assert.Null(Find<CinemachineVirtualCamera>("Virtual Camera").Follow);
        Assert.Null(GameObject.Find("Main Menu"));
        Assert.NotNull(GameObject.Find("HUD"));
        Assert.Same(Launcher, Object.FindObjectOfType<OceanAmbientSound>().HookLauncher);
        Launcher.setLauncherState(HookLauncher.HookLauncherState.Firing);
        Assert.Contains("event:/Ocean/Ambience Below", Playing);
    }
}
