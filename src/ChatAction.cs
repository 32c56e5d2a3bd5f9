/*
 * Sends chat, scrolling-tip, view-player and PK requests to the server, and parses the matching
 * replies. Each request method writes its fields into a Util.ByteBuffer and passes it to
 * GameClientNet.NetMsg.SendMsg. ProcessMessage routes each incoming packet by message id to a
 * reader. Each reader takes fields in the fixed order the packet carries them, then hands the
 * result to ChatPool, TipManager, the chat panel or the chat controller. The controllers are
 * looked up again from the current player on every access, so nothing about them is cached here.
 */
using UnityEngine;

public class ChatAction : IAction
{
    private ChatMsgInfo msginfo = null;

    /// <summary>
    /// Created on the first GetInstance call and returned by every later call.
    /// </summary>
    private static ChatAction instance;

    public static ChatAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ChatAction();
        }
        return instance;
    }

    #region 发送消息
    /// <summary>
    /// Writes the target player id as Int32, then the text with an Int16 length prefix; the server
    /// reads them in that order.
    /// </summary>
    public void SendPrivateMsg(int id, string str)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();

        buffer.WriteInt32(id);
        buffer.WriteStringByInt16(str);
        GameClientNet.NetMsg.SendMsg((ushort)ClientMsgId.SEND_CHAT_PRIVATE_MSG, buffer);
        // Called straight after queueing the send, so the loading state ends without waiting for
        // any reply.
        LoadingControl.GetInstance().EndLoading(0);
    }

    public void SendWorldMsg(string str)   //发送世界消息
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();

        buffer.WriteStringByInt16(str);
        // The world packet carries one extra flag byte after the text. If
        // chatController.IsUsefullWord(str) returns true, the byte is 1; otherwise it is 0.
        bool res = chatController.IsUsefullWord(str);
        if (res)
        {
            buffer.WriteByte(1);
        }
        else
        {
            buffer.WriteByte(0);
        }

        GameClientNet.NetMsg.SendMsg((ushort)ClientMsgId.SEND_CHAT_WORLD_MSG, buffer);
        LoadingControl.GetInstance().EndLoading(0);
    }

    /// <summary>
    /// Guild and team messages carry only the length-prefixed text, with no flag byte.
    /// </summary>
    public void SendGuildMsg(string str)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();


        buffer.WriteStringByInt16(str);

        GameClientNet.NetMsg.SendMsg((ushort)ClientMsgId.SEND_CHAT_GUILD, buffer);
        LoadingControl.GetInstance().EndLoading(0);
    }
    public void SendTeamMsg(string str)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();

        buffer.WriteStringByInt16(str);

        GameClientNet.NetMsg.SendMsg((ushort)ClientMsgId.SEND_CHAT_TEAM, buffer);
        LoadingControl.GetInstance().EndLoading(0);
    }
    #endregion

    #region 添加消息
    /// <summary>
    /// Field order is direction byte, sender id, name, one skipped byte, text, then icon byte. Any
    /// nonzero direction byte sets toMe: 0 gives false, and 1 or 2 give true.
    /// </summary>
    private void AddPrivateMsg(Util.ByteBuffer readBytes)
    {
        ChatMsgInfo sendchat = new ChatMsgInfo();
        byte whosay = 0;
        readBytes.ReadByte(out whosay);
        if (whosay == 0)
            sendchat.toMe = false;
        else
            sendchat.toMe = true;
        readBytes.ReadInt32(out sendchat.playid);
        readBytes.ReadStringByInt16(out sendchat.playername);
        // This byte is read only to step past it, so the chat text that follows starts at the
        // right offset.
        byte reserve;
        readBytes.ReadByte(out reserve);
        readBytes.ReadStringByInt16(out sendchat.chatstr);
        readBytes.ReadByte(out sendchat.iconId);
        ChatPool.AddMessage(ChatPool.e_ChannelStyle.Private, sendchat);

    }


    /// <summary>
    /// World layout is id, name, text, icon byte and VIP byte, filed under the World channel.
    /// </summary>
    private void AddWorldMsg(Util.ByteBuffer readBytes)
    {
        ChatMsgInfo sendchat = new ChatMsgInfo();
        readBytes.ReadInt32(out sendchat.playid);
        readBytes.ReadStringByInt16(out sendchat.playername);
        readBytes.ReadStringByInt16(out sendchat.chatstr);
        readBytes.ReadByte(out sendchat.iconId);
        readBytes.ReadByte(out sendchat.VipLevel);
        ChatPool.AddMessage(ChatPool.e_ChannelStyle.World, sendchat);
    }

    /// <summary>
    /// Reads the guild-chat packet; its layout matches the world packet, but the message goes to
    /// the Guild channel.
    /// </summary>
    private void AddAllMsg(Util.ByteBuffer readBytes)
    {
        ChatMsgInfo sendchat = new ChatMsgInfo();
        readBytes.ReadInt32(out sendchat.playid);
        readBytes.ReadStringByInt16(out sendchat.playername);
        readBytes.ReadStringByInt16(out sendchat.chatstr);
        readBytes.ReadByte(out sendchat.iconId);
        readBytes.ReadByte(out sendchat.VipLevel);
        ChatPool.AddMessage(ChatPool.e_ChannelStyle.Guild, sendchat);
    }

    /// <summary>
    /// A leading count byte tells how many records follow. Each record is a team byte, id, name,
    /// text and icon byte, and each one is passed to the Team channel. A count of 0 skips the loop
    /// and adds nothing.
    /// </summary>
    private void AddTeamMsg(Util.ByteBuffer readBytes)
    {
        ChatMsgInfo sendchat = new ChatMsgInfo();
        byte count;
        readBytes.ReadByte(out count);
        UnityEngine.Debug.LogError("聊天个数+++" + count);
        for (int i = 0; i < count; i++)
        {
            readBytes.ReadByte(out sendchat.playTeam);
            UnityEngine.Debug.LogError(sendchat.playTeam);
            readBytes.ReadInt32(out sendchat.playid);
            readBytes.ReadStringByInt16(out sendchat.playername);
            readBytes.ReadStringByInt16(out sendchat.chatstr);
            readBytes.ReadByte(out sendchat.iconId);
            ChatPool.AddMessage(ChatPool.e_ChannelStyle.Team, sendchat);
        }

    }
    #endregion

    #region 系统消息
    /// <summary>
    /// 处理系统广播
    /// </summary>
    /// <param name="readBytes"></param>
    public void ServerMsg(Util.ByteBuffer readBytes)
    {
        // Reads template id, winner id, winner name, loser id and loser name in that order. The
        // winner goes into playid/playername and the loser into the Other_ fields, and the message
        // is filed under the All channel.
        int templateId;
        readBytes.ReadInt32(out templateId);
        int winPlayerId;
        readBytes.ReadInt32(out winPlayerId);
        string winplayername;
        readBytes.ReadStringByInt16(out winplayername);
        int failPlayerId;
        readBytes.ReadInt32(out failPlayerId);
        string failPlayername;
        readBytes.ReadStringByInt16(out failPlayername);
        Debug.LogError("TemplateId++" + templateId + "WinPlayerId++" + winPlayerId + "FailPlayerId++" + failPlayerId);

        ChatMsgInfo serverMsg = new ChatMsgInfo();
        serverMsg.playid = winPlayerId;
        serverMsg.Other_PlayerID = failPlayerId;

        serverMsg.playername = winplayername;
        serverMsg.Other_Player_Name = failPlayername;


        serverMsg.TemplateId = templateId;
        ChatPool.AddMessage(ChatPool.e_ChannelStyle.All, serverMsg);
        //聊天记录 带玩家ID和TemplateID
    }
    /// <summary>
    /// Unlike the chat sends, this request does not end the loading state afterwards.
    /// </summary>
    public void ApplyRollMsg(string str)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();

        buffer.WriteStringByInt16(str);
        GameClientNet.NetMsg.SendMsg((ushort)ClientMsgId.SEND_CHAT_ROOL, buffer);
    }
    /// <summary>
    /// The tip string is wrapped in ServerTips, and the value returned by GetTip is appended to
    /// TipManager's RollList.
    /// </summary>
    public void OnRollMsg(Util.ByteBuffer readBytes)
    {
        string tip;
        readBytes.ReadStringByInt16(out tip);
        ServerTips serverTips = new ServerTips();
        serverTips.SetTip(tip);
        TipManager.GetInstance().RollList.Add(serverTips.GetTip());

    }
    /// <summary>
    /// The report goes straight to ShowGuildWarFightReportTip instead of the roll list.
    /// </summary>
    public void OnApplyGuildWarReport(Util.ByteBuffer readBytes)
    {
        string report = string.Empty;
        readBytes.ReadStringByInt16(out report);
        ServerTips serverTips = new ServerTips();
        serverTips.SetTip(report);
        TipManager.GetInstance().ShowGuildWarFightReportTip(serverTips);
    }
    #endregion

    #region 查看PK
    /// <summary>
    /// Sends chatController.selectPlayerID, so the selection must be set before this is called.
    /// </summary>
    public void ApplyViewPlayer()
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();

        buffer.WriteInt32(chatController.selectPlayerID);
        GameClientNet.NetMsg.SendMsg((ushort)ClientMsgId.SEND_CHAT_VIEW_PLAYER, buffer);
    }
    /// <summary>
    /// Reply layout is id, name, level byte, icon byte, Int32 fight power, alliance string and VIP
    /// byte. The name and alliance are read into locals first and then copied onto playerinfo.
    /// </summary>
    public void OnApplyViewPlayer(Util.ByteBuffer readBytes)
    {
        ChatPlayerInfo playerinfo = new ChatPlayerInfo();

        readBytes.ReadInt32(out playerinfo.playid);
        string playerName;
        readBytes.ReadStringByInt16(out playerName);
        readBytes.ReadByte(out playerinfo.playerLevel);
        readBytes.ReadByte(out playerinfo.iconId);
        readBytes.ReadInt32(out playerinfo.fightPower);
        string alliance;
        readBytes.ReadStringByInt16(out alliance);
        readBytes.ReadByte(out playerinfo.VipLevel);
        playerinfo.playername = playerName;
        playerinfo.alliance = alliance;

        // If the chat panel lookup gives nothing usable, the parsed info is dropped without
        // showing it.
        ChatPanel panel = (ChatPanel)PanelManager.GetInstance().GetPanel(Config.ChatPanel);
        if (panel)
        {
            panel.detail.ViewPlayer(playerinfo);
        }
    }

    /// <summary>
    /// Like ApplyViewPlayer, this targets whatever chatController.selectPlayerID currently holds.
    /// </summary>
    public void ApplyPK()
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt32(chatController.selectPlayerID);
        GameClientNet.NetMsg.SendMsg((ushort)ClientMsgId.SEND_CHAT_PK, buffer);
    }
    /// <summary>
    /// The reply starts with a type byte and a ship count. Type 1 is PVE: each ship is a ushort
    /// template id, built locally with default units and a captain from its info. Any other type
    /// creates a fight player first; each ship is then parsed by OnApplyEnemyShipData, and the
    /// enemy player data follows after the last ship.
    /// </summary>
    public void OnApplyPK(Util.ByteBuffer readBytes)
    {
        byte shipCount = 0;
        byte type = 0;

        bool ispve = false;

        System.Collections.Generic.List<AbsWarship> warShips = new System.Collections.Generic.List<AbsWarship>();

        readBytes.ReadByte(out type);
        readBytes.ReadByte(out shipCount);

        Player player = null;
        if (type == 1)
        {
            ispve = true;
        }
        else
        {
            player = WarshipAction.GetInstance().CreateFightPlayer();
        }

        for (int iWarship = 0; iWarship < shipCount; iWarship++)
        {
            AbsWarship warShip = null;

            if (!ispve)
            {
                warShip = WarshipAction.GetInstance().OnApplyEnemyShipData(readBytes, player);
            }
            else
            {
                ushort templateId = 0;
                readBytes.ReadUInt16(out templateId);

                warShip = warshipController.NewWarShip(templateId, null, null);

                warShip.GetUnitCollection().InitDefaultUnit();

                Officer officer = captainController.NewOfficerByInfo(warShip.warshipInfo);
                if (officer != null)
                {
                    warShip.SetCaptain(officer);
                }
            }

            if (warShip != null)
            {
                // A ship's team slot is its index in the reply, and index 0 becomes flagship. With
                // 3 ships the slots are 0, 1, 2 and ship 0 is the flagship.
                warShip.posInTeam = iWarship;

                if (iWarship == 0)
                    warShip.SetFlagShip(true);
            }

            // A null ship is still added, so warShips.Count equals shipCount.
            warShips.Add(warShip);
        }

        if (!ispve)
        {
            // This must run after the ship loop, because the enemy player data sits after all the
            // ship records in the buffer.
            WarshipAction.GetInstance().OnApplyEnemyPlayer(readBytes, player);
        }

        // The same list is passed as both arguments, then the ships and the PVE flag go to the
        // chat controller.
        WarshipController.RefreshSpellBuff(warShips, warShips);

        chatController.OnApplyPK(warShips, ispve);
    }
    #endregion

    /// <summary>
    /// Handles only the receive ids listed below; any other id, including the send ids, throws.
    /// </summary>
    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case (ushort)ClientMsgId.RECEIVE_CHAT_PRIVATE_MSG:
                AddPrivateMsg(readBytes);
                break;
            case (ushort)ClientMsgId.RECEIVE_CHAT_WORLD_MSG:
                AddWorldMsg(readBytes);
                break;
            case (ushort)ClientMsgId.RECEIVE_CHAT_GUILD:
                AddAllMsg(readBytes);
                break;
            case (ushort)ClientMsgId.RECEIVE_CHAT_TEAM:
                AddTeamMsg(readBytes);
                break;
            case (ushort)ClientMsgId.RECEIVE_CHAT_SERVER_MSG:
                ServerMsg(readBytes);
                break;
            case (ushort)ClientMsgId.RECEIVE_CHAT_ROOL:
                OnRollMsg(readBytes);
                break;
            case (ushort)ClientMsgId.RECEIVE_GUILD_WAR_REPORT://联盟战好友战报
                OnApplyGuildWarReport(readBytes);
                break;
            case (ushort)ClientMsgId.RECEIVE_CHAT_VIEW_PLAYER:
                OnApplyViewPlayer(readBytes);
                break;
            case (ushort)ClientMsgId.RECEIVE_CHAT_PK:
                OnApplyPK(readBytes);
                break;
            default:
                throw new System.Exception("Not Find Receive Function,ID = " + msgId);
        }
    }

    /// <summary>
    /// Resolved on each access from the current player; `as` yields null if the registered handler
    /// is not a ChatController.
    /// </summary>
    private ChatController chatController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT) as ChatController;
        }
    }
    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
    private OfficerHandler captainController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }
    private BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }
}
