using System.Collections.Generic;
using GameClientNet;
using Util;

/// <summary>
/// The recharge, month card and VIP gift messages: the player's diamonds and VIP after a recharge,
/// where payments are reported, and the VIP gifts.
/// </summary>
public class FundAction : IAction
{
    static FundAction instance;

    public static FundAction GetInstance()
    {
        if (instance == null)
        {
            instance = new FundAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer buffer)
    {
        switch (msgId)
        {
            case 2702:
                OnApplyChongZhiData(buffer);
                break;
            case 2704:
                OnApplyPayIpAndPort(buffer);
                break;
            case 2708:
                OnApplyVipGiftData(buffer);
                break;
        }
    }

    /// <summary>
    /// Asks for the day's diamonds of the month card of the recharge type.
    /// </summary>
    public void ApplyYueKa(byte rechargeType)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(rechargeType);
        NetMsg.SendMsg(2705, buffer);
    }

    /// <summary>
    /// Diamonds (Int32), VIP level (Byte) and VIP exp (Int32).
    /// </summary>
    public void OnApplyChongZhiData(ByteBuffer buffer)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        buffer.ReadInt32(out player.Diamond);
        buffer.ReadByte(out player.vipLevel);
        buffer.ReadInt32(out player.vipExp);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyPayIpAndPort(ByteBuffer buffer)
    {
        string ip;
        ushort port;
        buffer.ReadStringByInt16(out ip);
        buffer.ReadUInt16(out port);
        ChongZhiController controller = (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi);
        controller.OnApplyPayIpAndPort(ip, port);
    }

    /// <summary>
    /// Count (Byte), then each gift: VIP level (Byte), price (Int32), bought (Byte), and its rewards,
    /// count (Byte) then type (Byte), id (Int32) and count (Int32) each.
    /// </summary>
    public void OnApplyVipGiftData(ByteBuffer buffer)
    {
        List<VipData> list = new List<VipData>();
        byte count;
        buffer.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            VipData data = new VipData();
            byte bought, rewardCount;
            buffer.ReadByte(out data.vipLv);
            buffer.ReadInt32(out data.giftPrice);
            buffer.ReadByte(out bought);
            data.IsBought = bought == 1;
            buffer.ReadByte(out rewardCount);
            for (int j = 0; j < rewardCount; j++)
            {
                RewardData reward = new RewardData();
                buffer.ReadByte(out reward.rewardType);
                buffer.ReadInt32(out reward.rewardId);
                buffer.ReadInt32(out reward.rewardCount);
                data.GetRewardDataList().Add(reward);
            }
            list.Add(data);
        }
        VipController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.VIP) as VipController;
        controller.OnApplyVipGiftData(list);
    }
}
