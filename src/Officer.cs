/// <summary>
/// A captain, made from a row of the officer table.
/// </summary>
public class Officer
{
    public ushort infoId;
}
