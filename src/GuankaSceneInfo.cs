using System.Collections.Generic;

/// <summary>
/// One scene of the campaign with the player's state of it and of its three boxes (2 once opened).
/// </summary>
public class GuankaSceneInfo
{
    public int id;
    public GuankaState State;
    public List<byte> BoxStateList = new List<byte> { 0, 0, 0 };
}
