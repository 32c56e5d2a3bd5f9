/*
 * Shows one chat message as a line in the chat list. Assigning m_MsgInfo, or calling SetItem from
 * the panel's item pool, runs Refresh. Refresh builds coloured channel, name and text strings
 * through InitWorldItem and adds a VIP tag to non-private lines when that function is open. It
 * then sizes the line background to the text height and loads the sender's icon. CheckPlayer hands
 * the clicked line to ChatPanel, which opens the friend menu for that line.
 */
using UnityEngine;

public class ChatLineItem : MonoBehaviour
{
	/// <summary>
	/// Holds the three already-coloured fragments that Refresh writes into the labels.
	/// </summary>
	public class ChatLineItemInfo
	{
		public string channel;

		public string name;

		public string text;
	}

	public UILabel channelLabel;

	public UILabel infoLabel;

	public UIIcon icon;

	public GameObject lineObj;

	private ChatLineItem.ChatLineItemInfo m_chatitemlineinfo = new ChatLineItem.ChatLineItemInfo();

	/// <summary>
	/// Starts as an empty message, so the getter returns an object before the first assignment.
	/// </summary>
	private ChatMsgInfo msginfo = new ChatMsgInfo();

	private ChatController chatController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT) as ChatController;
		}
	}

	/// <summary>
	/// The setter redraws the line at once, so the labels, icon and lineObj must be wired before
	/// anything is assigned.
	/// </summary>
	public ChatMsgInfo m_MsgInfo
	{
		get
		{
			return this.msginfo;
		}
		set
		{
			this.msginfo = value;
			this.Refresh();
		}
	}

	private void Refresh()
	{
		this.m_chatitemlineinfo = ChatLineItem.InitWorldItem(this.msginfo);
		this.channelLabel.text = this.m_chatitemlineinfo.channel + this.m_chatitemlineinfo.name;
		// Private lines keep the plain channel and name text set just above and never get a VIP
		// tag.
		if (this.msginfo.style != ChatPool.e_ChannelStyle.Private)
		{
			FunctionShieldState openFunctionState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ShowChatVIP);
			if (openFunctionState == FunctionShieldState.Open)
			{
				// NGUI colour markup: [FFFF00] turns the tag yellow and [-] restores the previous
				// colour, e.g. VipLevel 3 gives " VIP3" in yellow.
				this.channelLabel.text = string.Concat(new string[]
				{
					this.m_chatitemlineinfo.channel,
					this.m_chatitemlineinfo.name,
					"[FFFF00] VIP",
					this.msginfo.VipLevel.ToString(),
					"[-]"
				});
			}
			else
			{
				this.channelLabel.text = this.m_chatitemlineinfo.channel + this.m_chatitemlineinfo.name;
			}
		}
		this.infoLabel.text = this.m_chatitemlineinfo.text;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(this.infoLabel.transform);
		// The background is 10 units taller than the measured text, e.g. text 40 high gives a
		// sprite 50 high.
		this.lineObj.GetComponent<UISprite>().height = 10 + (int)bounds.size.y;
		// For example, iconId 3 loads PlayerIconPath + "icon3".
		this.icon.SetIcon(Config.PlayerIconPath + "icon" + this.msginfo.iconId, -1, -1, -1, -1, -1);
	}

	/// <summary>
	/// Called by name ("SetItem") from UIItemListPool in ChatPanel.Refresh. The object must be a
	/// ChatMsgInfo or the cast throws.
	/// </summary>
	public void SetItem(object msg)
	{
		this.m_MsgInfo = (ChatMsgInfo)msg;
	}

	/// <summary>
	/// Chooses colours and layout by channel. A style not handled by any branch returns an info
	/// whose three fields are all null.
	/// </summary>
	public static ChatLineItem.ChatLineItemInfo InitWorldItem(ChatMsgInfo msginfo)
	{
		string channelNameWithStyle = Config.GetChannelNameWithStyle(msginfo.style);
		string playerName = ChatLineItem.AddTitle(msginfo.playername);
		string chatstr = msginfo.chatstr;
		ChatLineItem.ChatLineItemInfo chatLineItemInfo = new ChatLineItem.ChatLineItemInfo();
		if (msginfo.style == ChatPool.e_ChannelStyle.All)
		{
			// In the All channel, a player id of 0 is drawn fully in red with a fixed channel
			// label instead of the channel's own name.
			if (msginfo.playid == 0)
			{
				chatLineItemInfo.channel = Config.GetStringWhithColor("[" + Config.ConfigString[1] + "]", Config.e_color.red);
				chatLineItemInfo.name = Config.GetStringWhithColor(playerName, Config.e_color.red);
				chatLineItemInfo.text = Config.GetStringWhithColor(chatstr, Config.e_color.red);
			}
			else
			{
				chatLineItemInfo.channel = Config.GetStringWhithColor("[" + channelNameWithStyle + "]", Config.e_color.blue);
				chatLineItemInfo.name = Config.GetStringWhithColor(playerName, Config.e_color.blue);
				chatLineItemInfo.text = Config.GetStringWhithColor(chatstr, Config.e_color.white);
			}
		}
		else if (msginfo.style == ChatPool.e_ChannelStyle.World)
		{
			chatLineItemInfo.channel = Config.GetStringWhithColor("[" + channelNameWithStyle + "]", Config.e_color.blue);
			chatLineItemInfo.name = Config.GetStringWhithColor(playerName, Config.e_color.blue);
			chatLineItemInfo.text = Config.GetStringWhithColor(chatstr, Config.e_color.white);
		}
		else if (msginfo.style == ChatPool.e_ChannelStyle.Private)
		{
			// ChatPanel.Send sets toMe to true on private messages the local player sends, and in
			// those messages playername holds the recipient.
			if (msginfo.toMe)
			{
				chatLineItemInfo.channel = Config.GetStringWhithColor("[" + channelNameWithStyle + "]", Config.e_color.purple);
				// The Germany area puts the fragments in a different order and separates them with
				// spaces. Other areas join them directly.
				if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
				{
					chatLineItemInfo.name = string.Concat(new string[]
					{
						Config.GetStringWhithColor(Config.ConfigString[7044], Config.e_color.yellow),
						" ",
						Config.ConfigString[7045],
						" ",
						Config.GetStringWhithColor(Config.ConfigString[11], Config.e_color.white),
						" ",
						Config.GetStringWhithColor(playerName, Config.e_color.purple)
					});
				}
				else
				{
					chatLineItemInfo.name = Config.GetStringWhithColor(Config.ConfigString[12], Config.e_color.yellow) + Config.GetStringWhithColor(Config.ConfigString[11], Config.e_color.white) + Config.GetStringWhithColor(playerName, Config.e_color.purple) + Config.ConfigString[13];
				}
				chatLineItemInfo.text = Config.GetStringWhithColor(chatstr, Config.e_color.white);
			}
			else if (!msginfo.toMe)
			{
				chatLineItemInfo.channel = Config.GetStringWhithColor("[" + channelNameWithStyle + "]", Config.e_color.purple);
				if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
				{
					chatLineItemInfo.name = string.Concat(new string[]
					{
						Config.GetStringWhithColor(playerName, Config.e_color.purple),
						" ",
						Config.ConfigString[13],
						" ",
						Config.GetStringWhithColor(Config.ConfigString[11], Config.e_color.white),
						" ",
						Config.GetStringWhithColor(Config.ConfigString[12], Config.e_color.yellow)
					});
				}
				else
				{
					chatLineItemInfo.name = Config.GetStringWhithColor(playerName, Config.e_color.purple) + Config.GetStringWhithColor(Config.ConfigString[11], Config.e_color.white) + Config.GetStringWhithColor(Config.ConfigString[12], Config.e_color.yellow) + Config.ConfigString[13];
				}
				chatLineItemInfo.text = Config.GetStringWhithColor(chatstr, Config.e_color.white);
			}
		}
		else if (msginfo.style == ChatPool.e_ChannelStyle.Guild)
		{
			chatLineItemInfo.channel = Config.GetStringWhithColor("[" + channelNameWithStyle + "]", Config.e_color.Orange);
			chatLineItemInfo.name = Config.GetStringWhithColor(playerName, Config.e_color.Orange);
			chatLineItemInfo.text = Config.GetStringWhithColor(chatstr, Config.e_color.white);
		}
		else if (msginfo.style == ChatPool.e_ChannelStyle.Team)
		{
			// A playTeam of 1 gets string entry 20 in blue and any other value gets entry 21 in
			// yellow. The name is blue in both cases.
			int num;
			if (msginfo.playTeam == 1)
			{
				num = 20;
				chatLineItemInfo.channel = Config.GetStringWhithColor("[" + Config.ConfigString[num] + "]", Config.e_color.blue);
			}
			else
			{
				num = 21;
				chatLineItemInfo.channel = Config.GetStringWhithColor("[" + Config.ConfigString[num] + "]", Config.e_color.yellow);
			}
			chatLineItemInfo.name = Config.GetStringWhithColor(playerName, Config.e_color.blue);
			chatLineItemInfo.text = Config.GetStringWhithColor(chatstr, Config.e_color.white);
		}
		return chatLineItemInfo;
	}

	/// <summary>
	/// Returns the name unchanged.
	/// </summary>
	private static string AddTitle(string str)
	{
		int title = GameManager.GetInstance().GetPlayer().title;
		return str;
	}

	/// <summary>
	/// Fills the tip template's wildcards with the two names, in that order, and returns the
	/// resulting description.
	/// </summary>
	public static string ReplaceWord(ushort TemplateId, string playerName, string otherPlayerName)
	{
		string[] parameter = new string[]
		{
			playerName,
			otherPlayerName
		};
		TipInfo tipInfo = TipPool.GetTipInfo(TemplateId);
		tipInfo.ReplaceWildcard(parameter);
		return tipInfo.description;
	}

	public void CheckPlayer()
	{
		ChatPanel chatPanel = (ChatPanel)PanelManager.GetInstance().GetPanel(Config.ChatPanel);
		chatPanel.CheckPlayer(base.gameObject);
	}
}
