/*
 * Builds the sailor requests, decodes their replies and hands the results to the player's
 * SailorController. ProcessMessage routes each reply id to its reader, and ids other than 1902,
 * 1904 and 1906 are ignored. Each reader takes fields in a fixed order, so it must match the
 * server's layout byte for byte. Both dismissal replies end in a reward list that ReadRewards
 * decodes.
 */
using System.Collections.Generic;
using GameClientNet;
using Util;

/// <summary>
/// The sailors' requests and their replies: the player's sailors (1901/1902), dismissing sailors
/// (1903/1904) and what dismissing one would give (1905/1906).
/// </summary>
public class SailorAction : IAction
{
    static SailorAction instance;

    public static SailorAction GetInstance()
    {
        if (instance == null)
        {
            instance = new SailorAction();
        }
        return instance;
    }

    /// <summary>
    /// Looked up on each use, so it follows whichever player GameManager holds at that moment.
    /// </summary>
    SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer buffer)
    {
        switch (msgId)
        {
            case 1902:
                OnApplySailorList(buffer);
                break;
            case 1904:
                OnApplyDismissalSailor(buffer);
                break;
            case 1906:
                OnApplyRemoveSailorReward(buffer);
                break;
        }
    }

    public void ApplySailorList()
    {
        // The request has no body; SendMsg sends an empty byte array for null.
        NetMsg.SendMsg(1901, null);
    }

    /// <summary>
    /// Count, then the id of each sailor.
    /// </summary>
    public void ApplyDismissalSailor(List<SailorData> list)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The count is written as 16 bits, so it matches the ids that follow only for at most
        // 65535 sailors.
        buffer.WriteUInt16((ushort)list.Count);
        foreach (SailorData data in list)
        {
            buffer.WriteInt32(data.id);
        }
        NetMsg.SendMsg(1903, buffer);
    }

    public void ApplyRemoveSailorReward(SailorData data)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(data.id);
        NetMsg.SendMsg(1905, buffer);
    }

    /// <summary>
    /// Count, then each sailor's id, kind, level and ship.
    /// </summary>
    public void OnApplySailorList(ByteBuffer buffer)
    {
        ushort count;
        buffer.ReadUInt16(out count);
        List<SailorData> list = new List<SailorData>();
        for (int i = 0; i < count; i++)
        {
            SailorData data = new SailorData();
            ushort infoId;
            byte lv;
            // Field order per sailor: 4-byte id, 2-byte kind, 1-byte level, 4-byte ship, which
            // makes 11 bytes each; two sailors take 2 + 22 = 24 bytes.
            buffer.ReadInt32(out data.id);
            buffer.ReadUInt16(out infoId);
            buffer.ReadByte(out lv);
            buffer.ReadInt32(out data.shipId);
            data.infoId = infoId;
            data.currentLv = lv;
            list.Add(data);
        }
        sailorController.OnApplySailorList(list);
    }

    /// <summary>
    /// The ids of the sailors dismissed, then the rewards.
    /// </summary>
    public void OnApplyDismissalSailor(ByteBuffer buffer)
    {
        ushort count;
        buffer.ReadUInt16(out count);
        List<int> idList = new List<int>();
        for (int i = 0; i < count; i++)
        {
            int id;
            buffer.ReadInt32(out id);
            idList.Add(id);
        }
        // The rewards follow the id list in the same buffer, so they can be read only after every
        // id.
        sailorController.OnApplyDismissalSailor(idList, ReadRewards(buffer));
    }

    public void OnApplyRemoveSailorReward(ByteBuffer buffer)
    {
        int id;
        buffer.ReadInt32(out id);
        // The reply carries the sailor's id followed by its reward list.
        sailorController.OnApplyRemoveSailorReward(id, ReadRewards(buffer));
    }

    /// <summary>
    /// Count, then the type, id and count of each reward.
    /// </summary>
    List<RewardData> ReadRewards(ByteBuffer buffer)
    {
        byte count;
        // The count is a single byte, so one reply lists at most 255 rewards; each reward takes 9
        // bytes, and two rewards take 1 + 18 = 19 bytes.
        buffer.ReadByte(out count);
        List<RewardData> list = new List<RewardData>();
        for (int i = 0; i < count; i++)
        {
            RewardData reward = new RewardData();
            // Officer and sailor stay unset here; GetRewardInfo later maps the type and id to
            // their table entry.
            buffer.ReadByte(out reward.rewardType);
            buffer.ReadInt32(out reward.rewardId);
            buffer.ReadInt32(out reward.rewardCount);
            list.Add(reward);
        }
        return list;
    }
}
