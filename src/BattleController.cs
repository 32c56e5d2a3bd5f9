using System.Collections.Generic;

/// <summary>
/// The player's battles: whether the last was won, and what its end brought.
/// </summary>
public class BattleController : IHandler
{
    public bool IsWin;

    public int ExpNum;

    public int CaptainPoint;

    public Dictionary<ushort, int> firstRewardGoods = new Dictionary<ushort, int>();

    public List<Currency> Reward_Currency = new List<Currency>();

    public Dictionary<short, int> Goods = new Dictionary<short, int>();

    public HandlerType GetHanderType()
    {
        return HandlerType.BATTLE;
    }

    public void Init(Player player)
    {
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// The server lets the stage's battle start: what the last one brought is cleared, since a
    /// battle's end adds to it.
    /// </summary>
    public void OnApplyStartBattle(ushort mapId)
    {
        IsWin = false;
        ExpNum = 0;
        CaptainPoint = 0;
        firstRewardGoods.Clear();
        Reward_Currency.Clear();
        Goods.Clear();
    }
}
