using Util;

/// <summary>
/// Reads the fleets of other players that the game server sends.
/// </summary>
public class WarshipAction
{
    private static WarshipAction instance;

    public static WarshipAction GetInstance()
    {
        if (instance == null)
        {
            instance = new WarshipAction();
        }
        return instance;
    }

    public Player CreateFightPlayer()
    {
        return new Player();
    }

    /// <summary>
    /// One ship of a player's fleet: its template and its captain's officer id (0 for none).
    /// Null if the template is not in the warship table.
    /// </summary>
    public AbsWarship OnApplyEnemyShipData(ByteBuffer readBytes, Player player)
    {
        ushort templateId;
        readBytes.ReadUInt16(out templateId);
        ushort officerId;
        readBytes.ReadUInt16(out officerId);
        if (WarshipPool.GetInfo(templateId) == null)
        {
            return null;
        }
        Officer captain = null;
        if (officerId != 0)
        {
            captain = new Officer();
            captain.infoId = officerId;
        }
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        return warshipController.NewWarShip(templateId, player, captain);
    }

    /// <summary>
    /// The player after its ships: id, name, level and icon.
    /// </summary>
    public void OnApplyEnemyPlayer(ByteBuffer readBytes, Player player)
    {
        readBytes.ReadUInt32(out player.id);
        readBytes.ReadStringByInt16(out player.name);
        readBytes.ReadByte(out player.level);
        readBytes.ReadByte(out player.iconId);
    }
}
