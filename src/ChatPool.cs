using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The chat messages received, by channel, and the stock phrases of Data/chatCommon.
/// </summary>
public class ChatPool : IDatabase
{
    public enum e_ChannelStyle
    {
        All,
        World,
        Team,
        Guild,
        Private,
    }

    public static ChatMsgInfo lastChatMsgInfo;

    static Dictionary<e_ChannelStyle, ArrayList> panelMsg = new Dictionary<e_ChannelStyle, ArrayList>();

    static Dictionary<ushort, ChatCommonInfo> commonLanguageTable = new Dictionary<ushort, ChatCommonInfo>();

    public override IEnumerator Read()
    {
        commonLanguageTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new ChatCommonInfo(), "Data/chatCommon"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            ChatCommonInfo info = (ChatCommonInfo)obj;
            commonLanguageTable.Add(info.id, info);
        }
    }

    public override IEnumerator ReRead()
    {
        return Read();
    }

    public static Dictionary<ushort, ChatCommonInfo> GetCommonLanguageTable()
    {
        return commonLanguageTable;
    }

    /// <summary>
    /// Gives the channel its list of messages.
    /// </summary>
    public static void RegeditChatPanel(e_ChannelStyle style)
    {
        if (!panelMsg.ContainsKey(style))
        {
            panelMsg.Add(style, new ArrayList());
        }
    }

    public static ArrayList GetPanelMsg(e_ChannelStyle style)
    {
        ArrayList list;
        panelMsg.TryGetValue(style, out list);
        return list;
    }

    /// <summary>
    /// Keeps the message under its channel and under All, which shows every channel, and shows it
    /// on the chat panel if that is open. A broadcast gets its template's text with the two names.
    /// </summary>
    public static void AddMessage(e_ChannelStyle style, ChatMsgInfo info)
    {
        info.style = style;
        if (info.TemplateId != 0)
        {
            info.chatstr = ChatLineItem.ReplaceWord((ushort)info.TemplateId, info.playername, info.Other_Player_Name);
        }
        GetPanelMsg(style).Add(info);
        if (style != e_ChannelStyle.All)
        {
            GetPanelMsg(e_ChannelStyle.All).Add(info);
        }
        lastChatMsgInfo = info;
        ChatController chatController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT) as ChatController;
        if (chatController.chatPanel != null && chatController.chatPanel.gameObject.activeInHierarchy)
        {
            chatController.chatPanel.Refresh();
        }
    }

    public static void Clear()
    {
        panelMsg.Clear();
        lastChatMsgInfo = null;
    }
}
