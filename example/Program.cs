// The start: does the Unity player's part. It builds the scenes, loads Hub World, then turns each typed
// line into input until input ends or the game quits:
//   press KEY / release KEY   up, k, r, any other letter, or left / right for the mouse buttons
//   mouse X Y                 the pointer to screen pixel X Y (1920x1080, origin bottom left)
//   click NAME                the UI button on the active object NAME, then one frame
//   wait SECONDS              frames at 60 a second (one second when no number is given)
//   scene NAME                load a scene at the end of the next frame
//   show                      every active text and slider, with its object's name
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Host.LoadScene("Hub World");
string line;
while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1].Trim() : "";
    switch (words[0])
    {
        case "press":
            Control(argument).Press();
            break;
        case "release":
            Control(argument).Release();
            break;
        case "mouse":
            float[] xy = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
            Input.mousePosition = new Vector3(xy[0], xy[1], 0);
            break;
        case "click":
            Button button = GameObject.Find(argument)?.GetComponent<Button>();
            Console.WriteLine(button == null ? $"No active button named '{argument}'" : button.Click() ? $"Clicked {argument}" : $"{argument} is not interactable");
            Host.Frame(1f / 60);
            break;
        case "wait":
            Host.Run(float.TryParse(argument, out float seconds) ? seconds : 1);
            break;
        case "scene":
            SceneManager.LoadScene(argument);
            Host.Frame(1f / 60);
            break;
        case "show":
            Show();
            break;
        case "":
            break;
        default:
            Console.WriteLine($"Unknown command '{words[0]}'");
            break;
    }
}

static ButtonControl Control(string name) => name switch
{
    "left" => Mouse.current.leftButton,
    "right" => Mouse.current.rightButton,
    _ => Keyboard.current[name],
};

// Texts and sliders under a disabled Canvas are not drawn, so they are not shown.
static void Show()
{
    Console.WriteLine($"[show] {SceneManager.GetActiveScene().name}");
    foreach (Behaviour shown in Object.FindObjectsOfType<Behaviour>().Where(b => (b is TextMeshProUGUI || b is Slider) && Drawn(b)))
    {
        Console.WriteLine(shown is TextMeshProUGUI text ? $"  {text.name}: {text.text}" : $"  {shown.name}: {((Slider)shown).value} of {((Slider)shown).maxValue}");
    }
}

static bool Drawn(Component component)
{
    for (Transform t = component.transform; t != null; t = t.parent)
    {
        Canvas canvas = t.GetComponent<Canvas>();
        if (canvas != null && !canvas.enabled) { return false; }
    }
    return true;
}
