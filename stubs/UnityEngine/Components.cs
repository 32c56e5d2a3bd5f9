// Stand-in for the Unity components the scripts touch: animation, particles, colliders, sound.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Plays a clip for a second.</summary>
    public class Animation : Behaviour
    {
        public string playing;
        float endTime;

        public bool isPlaying { get { return playing != null && Time.time < endTime; } }
        public bool Play(string clip)
        {
            playing = clip;
            endTime = Time.time + 1f;
            return true;
        }
        /// <summary>Plays the default clip, named "".</summary>
        public bool Play() { return Play(string.Empty); }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public float volume = 1f;
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }
}
