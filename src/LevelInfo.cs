/// <summary>
/// One player level: the experience it takes to the next and the energy cap.
/// </summary>
public class LevelInfo
{
    public byte level;
    public int needExp;
    public int maxEnergy;
}
