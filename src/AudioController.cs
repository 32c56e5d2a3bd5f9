/// <summary>
/// Background music, played through the music manager.
/// </summary>
public class AudioController
{
    public static void PlayMusic(string name)
    {
        MusicManager.instance.Play("Audio/" + name, null);
    }
}
