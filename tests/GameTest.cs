using StandIn;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

// The stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh stand-in with the example's scenes and Hub World loaded and started.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.Register();
        Load("Hub World");
    }

    protected static PlayerInventory Inventory => Object.FindObjectOfType<PlayerInventory>();

    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame(1f / 60);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Click(string name)
    {
        bool clicked = Find<Button>(name).Click();
        Host.Frame(1f / 60);
        return clicked;
    }

    protected static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

    // Any key at the main menu starts play.
    protected static void StartPlay()
    {
        Keyboard.current["a"].Press();
        Host.Frame(1f / 60);
        Keyboard.current["a"].Release();
        Host.Frame(1f / 60);
    }
}
