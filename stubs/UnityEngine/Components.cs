// Stand-in for the Unity components the scripts touch: animation, particles, colliders, sound.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Plays a clip for its length in seconds (one second unless set).</summary>
    public class Animation : Behaviour
    {
        public readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        public string playing;
        float endTime;

        public bool isPlaying { get { return playing != null && Time.time < endTime; } }
        public bool Play(string clip)
        {
            playing = clip;
            endTime = Time.time + (lengths.TryGetValue(clip, out float seconds) ? seconds : 1f);
            return true;
        }
        /// <summary>Plays the default clip, named "".</summary>
        public bool Play() { return Play(string.Empty); }
        public void Stop() { playing = null; }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public float volume = 1f;
        public bool loop;
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }
}
