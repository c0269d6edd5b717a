// Stand-in for Unity's legacy Animation component and AnimationClip (it records what plays and prints one
// line a change), Cinemachine's camera types, Tymski's SceneReference, and the two namespaces the scripts
// import without using anything from them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>
        /// Settable in this stub, while Unity's AnimationClip.length is read-only.
        /// </summary>
        public float length { get; set; }
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        private string playing;

        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

        public AnimationClip GetClip(string clipName) => clips.TryGetValue(clipName, out var clip) ? clip : null;

        public bool Play(string animation)
        {
            if (!clips.ContainsKey(animation)) { return false; }
            if (playing != animation) { Console.WriteLine($"[Animation] {name} play {animation}"); }
            playing = animation;
            return true;
        }

        public void Stop()
        {
            if (playing != null) { Console.WriteLine($"[Animation] {name} stop {playing}"); }
            playing = null;
        }
    }
}

namespace Cinemachine
{
    using UnityEngine;

    [Serializable]
    public struct CinemachineBlendDefinition
    {
        /// <summary>
        /// Only Cut and Linear exist in this stub, while Cinemachine's Style enum has more, such as
        /// EaseInOut.
        /// </summary>
        public enum Style
        {
            Cut,
            Linear
        }

        public Style m_Style;
        public float m_Time;

        public CinemachineBlendDefinition(Style style, float time)
        {
            m_Style = style;
            m_Time = time;
        }
    }

    public class CinemachineVirtualCamera : Behaviour
    {
        public Transform Follow { get; set; }
    }

    public class CinemachineBrain : Behaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend;
    }
}

namespace Tymski
{
    // Holds a scene's name and converts to it.
    [Serializable]
    public class SceneReference
    {
        public string ScenePath;

        public static implicit operator string(SceneReference sceneReference) => sceneReference.ScenePath;
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// This stub drops the old name, while Unity's attribute keeps it in its oldName property.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}
