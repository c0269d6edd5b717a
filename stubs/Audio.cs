// Stand-in for FMOD for Unity (FMODUnity.RuntimeManager, EventReference, FMOD.Studio.EventInstance) and
// UnityEngine's AudioSource and AudioClip. No sound is made: each play and stop prints one line, and
// what plays is kept for a test to read.
using System;
using System.Collections.Generic;
using System.Linq;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    [Serializable]
    public struct EventReference
    {
        public string Path;

        public override string ToString() => Path;
    }

    public static class RuntimeManager
    {
        internal static readonly List<EventInstance.Sound> playing = new List<EventInstance.Sound>();
        internal static readonly List<EventInstance.Sound> created = new List<EventInstance.Sound>();

        // How many created instances are not yet released.
        public static int Instances => created.Count;

        // The paths of the started instances not yet stopped, oldest first.
        public static IEnumerable<string> Playing => playing.Select(s => s.path).ToList();

        // Every one-shot and start, in order.
        public static List<string> Played { get; } = new List<string>();

        public static void PlayOneShot(EventReference eventReference, Vector3 position)
        {
            Console.WriteLine($"[FMOD] one-shot {eventReference.Path}");
            Played.Add(eventReference.Path);
        }

        public static EventInstance CreateInstance(EventReference eventReference)
        {
            EventInstance instance = new EventInstance { sound = new EventInstance.Sound { path = eventReference.Path } };
            created.Add(instance.sound);
            return instance;
        }

        internal static void Reset()
        {
            playing.Clear();
            created.Clear();
            Played.Clear();
        }
    }
}

namespace FMOD.Studio
{
    using FMODUnity;

    public enum STOP_MODE
    {
        ALLOWFADEOUT
    }

    public struct EventInstance
    {
        internal class Sound
        {
            public string path;
        }

        internal Sound sound;

        public void start()
        {
            Console.WriteLine($"[FMOD] start {sound.path}");
            RuntimeManager.playing.Add(sound);
            RuntimeManager.Played.Add(sound.path);
        }

        // A stop on an empty or stopped instance does nothing.
        public void stop(STOP_MODE mode)
        {
            if (sound == null || !RuntimeManager.playing.Remove(sound)) { return; }
            Console.WriteLine($"[FMOD] stop {sound.path}");
        }

        // Frees the instance; one still playing plays on until stopped, as in FMOD.
        public void release()
        {
            if (sound != null) { RuntimeManager.created.Remove(sound); }
        }
    }
}

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // The clips this source has played, in order.
        public List<string> Played { get; } = new List<string>();

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine($"[Audio] {name} one-shot {clip?.name}");
            Played.Add(clip?.name);
        }
    }
}
