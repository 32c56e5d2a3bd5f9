/// <summary>
/// Names of the sound clips under Resources/Audio.
/// </summary>
public class AudioConfig
{
    public const string DragPage = "Audio/DragPage";
    public const string UI_SelletCheck = "Audio/UI_SelletCheck";
    public const string turnTen = "Audio/turnTen";
}
