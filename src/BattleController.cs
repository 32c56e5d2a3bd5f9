using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's battles, registered with the player under HandlerType.BATTLE: the mode and enemy
/// of the one started, whether the last was won, and what its end brought.
/// </summary>
public class BattleController : IHandler
{
    public BattleMode battleMode;

    /// <summary>
    /// The enemy fleet of the battle started last.
    /// </summary>
    public List<AbsWarship> enemyShips = new List<AbsWarship>();

    public bool IsWin;

    public int ExpNum;

    public int CaptainPoint;

    public Dictionary<ushort, int> firstRewardGoods = new Dictionary<ushort, int>();

    public List<Currency> Reward_Currency = new List<Currency>();

    public Dictionary<short, int> Goods = new Dictionary<short, int>();

    private Player player;

    public HandlerType GetHandlerType()
    {
        return HandlerType.BATTLE;
    }

    public void Init(Player tPlayer)
    {
        player = tPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// Starts the battle of the mode set; a player duel fights the fleet the chat received.
    /// </summary>
    public void StartBattle()
    {
        if (battleMode == BattleMode.playerPK)
        {
            ChatController chatController = player.GetHandler(HandlerType.CHAT) as ChatController;
            enemyShips = chatController.GetEnemyShipList();
        }
        Debug.Log("Battle " + battleMode + " starts against " + enemyShips.Count + " ships");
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
