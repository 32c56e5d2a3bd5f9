using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's battles, registered with the player under HandlerType.BATTLE.
/// </summary>
public class BattleController : IHandler
{
    public BattleMode battleMode;

    /// <summary>
    /// The enemy fleet of the battle started last.
    /// </summary>
    public List<AbsWarship> enemyShips = new List<AbsWarship>();

    private Player player;

    public HandlerType GetHanderType()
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
}
