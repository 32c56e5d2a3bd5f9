using UnityEngine;

/// <summary>
/// Plays the game's sounds through one audio source on the game manager's object.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;

    private AudioSource source;

    void Awake()
    {
        instance = this;
        source = gameObject.AddComponent<AudioSource>();
    }

    public void Play(string clipName, GameObject target)
    {
        source.clip = Resources.Load<AudioClip>(clipName);
        source.Play();
    }

    public void StopAll()
    {
        source.Stop();
    }

    public void SetSoundOn(bool on)
    {
        source.volume = on ? 1f : 0f;
    }
}
