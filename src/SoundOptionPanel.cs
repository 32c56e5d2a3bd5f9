using UnityEngine;

/// <summary>
/// The sound window of the settings: the sound switched on or off, kept in PlayerPrefs.
/// </summary>
public class SoundOptionPanel : MonoBehaviour
{
    public UIToggle soundToggle;

    public void Init()
    {
        soundToggle.value = PlayerPrefs.GetInt("SoundOn", 1) == 1;
        MusicManager.instance.SetSoundOn(soundToggle.value);
    }

    public void OnSoundChange()
    {
        PlayerPrefs.SetInt("SoundOn", soundToggle.value ? 1 : 0);
        MusicManager.instance.SetSoundOn(soundToggle.value);
    }
}
