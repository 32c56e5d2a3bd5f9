using Util;

/// <summary>
/// Reads the player's own ships (1402, among the login messages) and the fleets of other players
/// that the game server sends.
/// </summary>
public class WarshipAction : IAction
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

    public void ProcessMessage(ushort msgId, ByteBuffer buffer)
    {
        switch (msgId)
        {
            case 1402:
                OnApplyWarshipList(buffer);
                break;
        }
    }

    /// <summary>
    /// Count, then each ship's id and template; the first is the flag ship.
    /// </summary>
    public void OnApplyWarshipList(ByteBuffer readBytes)
    {
        ushort count;
        readBytes.ReadUInt16(out count);
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        for (int i = 0; i < count; i++)
        {
            int id;
            ushort templateId;
            readBytes.ReadInt32(out id);
            readBytes.ReadUInt16(out templateId);
            warshipController.AddWarship(id, templateId, i == 0);
        }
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
