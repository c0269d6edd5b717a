// Stand-in for UnityEngine's Time, Debug (to the console), Application, Input, Camera (orthographic, on a
// 1920x1080 screen), the inspector attributes and UnityEngine.SceneManagement.
using System;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine($"[Warning] {message}");
        public static void LogError(object message) => Console.WriteLine($"[Error] {message}");
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("[Application] quit");
            Host.QuitRequested = true;
        }
    }

    public static class Input
    {
        // The pointer in screen pixels; the host moves it.
        public static Vector3 mousePosition { get; set; }
    }

    public class Camera : Behaviour
    {
        private const float ScreenWidth = 1920, ScreenHeight = 1080;

        public float orthographicSize { get; set; } = 5;

        public static Camera main => Host.Scene().Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float halfWidth = orthographicSize * ScreenWidth / ScreenHeight;
            return new Vector3(centre.x + (position.x / ScreenWidth * 2 - 1) * halfWidth,
                centre.y + (position.y / ScreenHeight * 2 - 1) * orthographicSize, centre.z + position.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.ActiveScene };

        // The load happens at the end of the frame, as in Unity.
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
    }
}
