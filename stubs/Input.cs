// Stand-in for the Input System package's Keyboard.current and Mouse.current: buttons the host presses
// and releases.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class ButtonControl
    {
        public bool isPressed { get; private set; }
        public bool wasReleasedThisFrame { get; private set; }

        public void Press() => isPressed = true;

        public void Release()
        {
            wasReleasedThisFrame = isPressed;
            isPressed = false;
        }

        internal void EndFrame() => wasReleasedThisFrame = false;
    }

    public class Keyboard
    {
        private readonly Dictionary<string, ButtonControl> keys = new Dictionary<string, ButtonControl>();

        public static Keyboard current { get; internal set; } = new Keyboard();

        // A key by name: "up", or a letter.
        public ButtonControl this[string key] => keys.TryGetValue(key, out var control) ? control : keys[key] = new ButtonControl();

        public ButtonControl upArrowKey => this["up"];
        public ButtonControl kKey => this["k"];
        public ButtonControl rKey => this["r"];

        /// <summary>
        /// A fresh control on every read, so wasReleasedThisFrame is always false, unlike the Input
        /// System's anyKey.
        /// </summary>
        public ButtonControl anyKey
        {
            get
            {
                var any = new ButtonControl();
                if (keys.Values.Any(k => k.isPressed)) { any.Press(); }
                return any;
            }
        }

        internal void EndFrame() => keys.Values.ToList().ForEach(k => k.EndFrame());
    }

    public class Mouse
    {
        public static Mouse current { get; internal set; } = new Mouse();

        public ButtonControl leftButton { get; } = new ButtonControl();
        public ButtonControl rightButton { get; } = new ButtonControl();

        internal void EndFrame()
        {
            leftButton.EndFrame();
            rightButton.EndFrame();
        }
    }
}
