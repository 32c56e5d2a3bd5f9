/*
 * Acts as the player's chat handler. Init registers five channels with ChatPool, and Send routes
 * an outgoing ChatMsgInfo to the ChatAction request that matches its channel. It also holds the
 * chat state that ChatPanel and ChatLineItem read and write: the displayed channel, the input
 * channel and the private-chat target. For player PK, OnApplyPK stores the enemy ships, puts the
 * battle handler into player-PK mode and starts the battle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChatController : IHandler
{
	/// <summary>
	/// Created on the first GetInstance call on this object and returned by every later call.
	/// </summary>
	private ChatController m_ChatController;

	/// <summary>
	/// Assigned by ChatPanel.Start, so it stays null until the chat panel has started.
	/// </summary>
	public ChatPanel chatPanel;

	private Player player;

	/// <summary>
	/// Replaced as a whole by OnApplyPK and handed out by GetEnemyShipList.
	/// </summary>
	private List<AbsWarship> enemyShipList = new List<AbsWarship>();

	/// <summary>
	/// Set to true by OnApplyPK; no method in this class sets it back to false.
	/// </summary>
	public bool PKmode;

	/// <summary>
	/// Filled by ChatPanel.CheckPlayer from the chat line the player clicked, together with
	/// selectPlayerName.
	/// </summary>
	public int selectPlayerID;

	public string selectPlayerName;

	public bool isRobot;

	private ChatPool.e_ChannelStyle channelStyle;

	private ChatPool.e_ChannelStyle inputStyle;

	private ChatMsgInfo privateTarget;

	/// <summary>
	/// Looked up from the player's handlers on each access rather than cached.
	/// </summary>
	private GuildController guildController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
		}
	}

	private BattleController battleController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
		}
	}

	public List<AbsWarship> GetEnemyShipList()
	{
		return this.enemyShipList;
	}

	/// <summary>
	/// Setting the displayed channel also resets the input channel to the same value, so switching
	/// tabs sends new input to that tab. Setting m_eInputStyle alone leaves the displayed channel
	/// unchanged.
	/// </summary>
	public ChatPool.e_ChannelStyle m_eChannelStyle
	{
		get
		{
			return this.channelStyle;
		}
		set
		{
			this.channelStyle = value;
			this.m_eInputStyle = value;
		}
	}

	public ChatPool.e_ChannelStyle m_eInputStyle
	{
		get
		{
			return this.inputStyle;
		}
		set
		{
			this.inputStyle = value;
		}
	}

	/// <summary>
	/// Only the identity fields (playid, playername, iconId, playTeam, VipLevel) of this message
	/// are used, both for sending and for the local echo.
	/// </summary>
	public ChatMsgInfo m_privateTarget
	{
		get
		{
			return this.privateTarget;
		}
		set
		{
			this.privateTarget = value;
		}
	}

	public ChatController GetInstance()
	{
		if (this.m_ChatController == null)
		{
			this.m_ChatController = new ChatController();
		}
		return this.m_ChatController;
	}

	public HandlerType GetHandlerType()
	{
		return HandlerType.CHAT;
	}

	/// <summary>
	/// The player reference must be set here before any other method that uses it runs.
	/// </summary>
	public void Init(Player tPlayer)
	{
		this.player = tPlayer;
		ChatPool.RegeditChatPanel(ChatPool.e_ChannelStyle.All);
		ChatPool.RegeditChatPanel(ChatPool.e_ChannelStyle.World);
		ChatPool.RegeditChatPanel(ChatPool.e_ChannelStyle.Team);
		ChatPool.RegeditChatPanel(ChatPool.e_ChannelStyle.Guild);
		ChatPool.RegeditChatPanel(ChatPool.e_ChannelStyle.Private);
	}

	public bool IsEnd()
	{
		return true;
	}

	/// <summary>
	/// World and All share one request. A Private message with no target is dropped without notice.
	/// A Guild message from a player whose guild id is 0 shows a tip instead of being sent. Any
	/// other style sends nothing.
	/// </summary>
	public void Send(ChatMsgInfo info)
	{
		if (info.style == ChatPool.e_ChannelStyle.World || info.style == ChatPool.e_ChannelStyle.All)
		{
			ChatAction.GetInstance().SendWorldMsg(info.chatstr);
		}
		else if (info.style == ChatPool.e_ChannelStyle.Private)
		{
			if (this.m_privateTarget != null)
			{
				ChatAction.GetInstance().SendPrivateMsg(this.m_privateTarget.playid, info.chatstr);
			}
		}
		else if (info.style == ChatPool.e_ChannelStyle.Team)
		{
			ChatAction.GetInstance().SendTeamMsg(info.chatstr);
		}
		else if (info.style == ChatPool.e_ChannelStyle.Guild)
		{
			if (this.guildController.MyGuild.id != 0u)
			{
				ChatAction.GetInstance().SendGuildMsg(info.chatstr);
			}
			else
			{
				TipManager.GetInstance().ShowTip(1623, null, null, null, null);
			}
		}
	}

	/// <summary>
	/// Waits until the chat panel has been shown. ChatPanel.GetInstance returns the instance stored
	/// in the panel's Awake, so it must exist before ChatPrivate is called on it.
	/// </summary>
	public IEnumerator Chat_privateToPlayer(int id, string name, byte iconId)
	{
		yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ChatPanel, false, false));
		ChatMsgInfo chatMsgInfo = new ChatMsgInfo();
		chatMsgInfo.playid = id;
		chatMsgInfo.playername = name;
		chatMsgInfo.iconId = iconId;
		this.m_privateTarget = chatMsgInfo;
		ChatPanel.GetInstance().ChatPrivate();
	}

	/// <summary>
	/// Mode and enemy list are stored before StartBattle so the battle can read them when it
	/// starts.
	/// </summary>
	public void OnApplyPK(List<AbsWarship> shipList, bool tIsRobot)
	{
		this.PKmode = true;
		this.isRobot = tIsRobot;
		this.enemyShipList = shipList;
		this.battleController.battleMode = BattleMode.playerPK;
		this.battleController.StartBattle();
	}

	/// <summary>
	/// The report panel opens whatever the value of isWin.
	/// </summary>
	public void ApplyEndPK(bool isWin)
	{
		PanelManager.GetInstance().ShowPanel(Config.BattleReportPanel, false, true);
	}

	/// <summary>
	/// Does a linear scan of the common phrase table using exact, case-sensitive string equality.
	/// An empty table returns false.
	/// </summary>
	public bool IsUsefullWord(string word)
	{
		Dictionary<ushort, ChatCommonInfo> commonLanguageTable = ChatPool.GetCommonLanguageTable();
		foreach (ChatCommonInfo phrase in commonLanguageTable.Values)
		{
			if (phrase.dialogue.Equals(word))
			{
				return true;
			}
		}
		return false;
	}
}
