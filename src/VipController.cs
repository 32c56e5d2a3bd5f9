/*
 * Asks the server for the VIP gifts with message 2707 and keeps the list given to
 * OnApplyVipGiftData in a table by VIP level, which GetVipDataByVipLv reads; a purchase goes out
 * as message 2709.
 */
using System.Collections.Generic;
using GameClientNet;
using Util;

/// <summary>
/// The VIP gifts, one a level, each bought once with diamonds.
/// </summary>
public class VipController : IHandler
{
    private Dictionary<byte, VipData> vipDataTable = new Dictionary<byte, VipData>();

    public HandlerType GetHandlerType()
    {
        return HandlerType.VIP;
    }

    public void Init(Player player)
    {
    }

    public bool IsEnd()
    {
        return true;
    }

    public void ApplyVipGiftData()
    {
        NetMsg.SendMsg(2707, null);
    }

    public void OnApplyVipGiftData(List<VipData> list)
    {
        vipDataTable.Clear();
        foreach (VipData data in list)
        {
            // Uses the indexer, not Add: a repeated level keeps the last entry instead of
            // throwing.
            vipDataTable[data.vipLv] = data;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyBuyVipGift(byte vipLv)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The message body is only the level byte.
        buffer.WriteByte(vipLv);
        NetMsg.SendMsg(2709, buffer);
    }

    public VipData GetVipDataByVipLv(byte vipLv)
    {
        VipData data;
        vipDataTable.TryGetValue(vipLv, out data);
        return data;
    }
}
