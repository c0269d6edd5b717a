// Stand-in for UnityEngine.Events, the UI state of UnityEngine.UI (Canvas, Image, Slider, Button),
// SpriteRenderer and Sprite, and TextMeshPro's TextMeshProUGUI. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEventBase<TCall> where TCall : Delegate
    {
        [NonSerialized] protected List<TCall> listeners = new List<TCall>();

        public void AddListener(TCall call) => listeners.Add(call);
        public void RemoveListener(TCall call) => listeners.Remove(call);
    }

    [Serializable]
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        /// <summary>
        /// Only listeners added in code run here, while Unity's UnityEvent also calls persistent
        /// listeners set in the Inspector.
        /// </summary>
        public void Invoke() => Array.ForEach(listeners.ToArray(), call => call());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) => Array.ForEach(listeners.ToArray(), call => call(arg0));
    }
}

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Canvas : Behaviour { }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : Behaviour
    {
        private float current;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        /// <summary>
        /// This stub has no onValueChanged event or wholeNumbers rounding, unlike Unity's Slider.
        /// </summary>
        public float value { get => Math.Clamp(current, minValue, maxValue); set => current = Math.Clamp(value, minValue, maxValue); }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public UnityEvent onClick { get; } = new UnityEvent();

        // A pointer click: it fires only on an active, enabled and interactable button.
        public bool Click()
        {
            if (!gameObject.activeInHierarchy || !enabled || !interactable) { return false; }
            onClick.Invoke();
            return true;
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.black;

        public void SetText(string sourceText) => text = sourceText;
    }
}
