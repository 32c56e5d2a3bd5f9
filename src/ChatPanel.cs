/*
 * The main chat window. Start links it to the chat handler, builds one label per common phrase,
 * records the scroll panel's base position and clip offset, and shows the view and PK controls
 * when that function is open. Channel toggles, channel items and ChatPrivate change the handler's
 * channel and call Refresh. Refresh refills the line items from ChatPool and scrolls so the newest
 * lines are visible. Send checks the input, sends it through ChatController.Send and adds the same
 * message to ChatPool locally. Clicking a line sets the handler's private target, which the later
 * friend, private chat, view and PK actions use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChatPanel : BasePanel
{
	public delegate void AddMsgToWorldPanel();

	/// <summary>
	/// Set in Awake, so it stays null until a ChatPanel has woken and then refers to the latest
	/// one.
	/// </summary>
	private static ChatPanel instance;

	public GameObject tableGO;

	public GameObject tableChannel;

	public GameObject tableInput;

	public ChatPanel.AddMsgToWorldPanel addmsgtoworldpanle;

	public GameObject commonWord;

	public GameObject WordLabel;

	public GameObject ChatFriend;

	public GameObject Btn_AddFriend;

	public GameObject Btn_ChatPrivate;

	public UIInput input;

	public UIToggle toggleAll;

	public UIToggle toggleArmy;

	public UIToggle togglePrivate;

	public GameObject dragPanel;

	private Vector2 lastOffset;

	private Vector3 lastPos;

	private ChatController chatcontroller;

	public Vector3 BasePos;

	public Vector2 BaseOffset;

	public GameObject inputObj;

	public GameObject inputBg;

	private float lastChatTime;

	public GameObject view;

	public GameObject PK;

	public GameObject detailPanel;

	public ArrayList channels = new ArrayList();

	private UIItemListPool chatItemPool = new UIItemListPool();

	public UISprite background;

	public ChatPlayerDetail detail;

	private GuildController guildController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
		}
	}

	public static ChatPanel GetInstance()
	{
		return ChatPanel.instance;
	}

	private void Awake()
	{
		ChatPanel.instance = this;
		// Reads dragPanel in Awake, so dragPanel must be assigned on the prefab.
		this.SetLastPos();
	}

	public override IEnumerator Init()
	{
		// The pool creates ChatLineItem objects under tableGO, and Refresh depends on it being set
		// up here first.
		this.chatItemPool.Init(Config.ChatLineItem, 5, this.tableGO);
		yield break;
	}

	private void Start()
	{
		this.chatcontroller = (ChatController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT);
		this.chatcontroller.chatPanel = this;
		Dictionary<ushort, ChatCommonInfo> commonLanguageTable = ChatPool.GetCommonLanguageTable();
		// Creates one WordLabelItem under commonWord for each entry in the phrase table, in
		// dictionary enumeration order.
		foreach (ushort wordId in commonLanguageTable.Keys)
		{
			GameObject wordObj = UnityEngine.Object.Instantiate(ResManager.LoadExist(Config.ComponentItemPath + Config.WordLabelItem)) as GameObject;
			wordObj.transform.parent = this.commonWord.transform;
			wordObj.transform.localScale = Vector3.one;
			WordLabelItem wordLabelItem = wordObj.GetComponent<WordLabelItem>();
			ChatCommonInfo chatCommonInfo = commonLanguageTable[wordId];
			wordLabelItem.SetItemValue(chatCommonInfo.dialogue);
		}
		this.commonWord.GetComponent<UIGrid>().Reposition();
		this.WordLabel.SetActive(false);
		UIPanel scrollPanel = this.dragPanel.GetComponent<UIPanel>();
		// These base values come from the scroll panel before any scrolling, and Refresh computes
		// every later position from them.
		this.BasePos = new Vector3(scrollPanel.transform.localPosition.x, scrollPanel.transform.localPosition.y, scrollPanel.transform.localPosition.z);
		this.BaseOffset = new Vector2(scrollPanel.clipOffset.x, scrollPanel.clipOffset.y);
		FunctionShieldState openFunctionState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ViewAndPK);
		if (openFunctionState == FunctionShieldState.Open)
		{
			this.view.SetActive(true);
			this.PK.SetActive(true);
			// Moves the background down by 60 and sets its height to 260 so the extra view and PK
			// buttons fit.
			this.background.gameObject.transform.localPosition = new Vector3(this.background.gameObject.transform.localPosition.x, this.background.gameObject.transform.localPosition.y - 60f, this.background.gameObject.transform.localPosition.z);
			this.background.height = 260;
		}
		else
		{
			this.view.SetActive(false);
			this.PK.SetActive(false);
		}
	}

	private void Update()
	{
		// While the input field has focus it is raised to y = 430 with a backdrop shown, and it
		// returns to the origin when focus is lost.
		if (this.input.isSelected)
		{
			this.inputObj.transform.localPosition = new Vector3(0f, 430f, 0f);
			this.inputBg.SetActive(true);
		}
		else
		{
			this.inputObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.inputBg.SetActive(false);
		}
	}

	private void SelectChannel(GameObject go)
	{
		ChatPool.e_ChannelStyle eChannelStyle = go.GetComponent<ChatChannelItem>().m_style;
		this.chatcontroller.m_eChannelStyle = eChannelStyle;
		this.Refresh();
	}

	public override void Refresh()
	{
		base.Refresh();
		ArrayList panelMsg = ChatPool.GetPanelMsg(this.chatcontroller.m_eChannelStyle);
		this.chatItemPool.Refresh(panelMsg, "SetItem", string.Empty);
		this.tableGO.GetComponent<UITable>().Reposition();
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(this.tableGO.transform);
		UIPanel scrollPanel = this.dragPanel.GetComponent<UIPanel>();
		// If the content is taller than the clip region, the panel moves up by the overflow plus
		// 23 and the clip offset moves down by the same amount, so the newest lines show. For
		// example, content 500 high in a 400-high clip gives 123: position BasePos.y + 123 and
		// offset BaseOffset.y - 123.
		float scrollOffset = bounds.size.y - scrollPanel.baseClipRegion.w + 23f;
		if (bounds.size.y > scrollPanel.baseClipRegion.w)
		{
			scrollPanel.transform.localPosition = new Vector3(scrollPanel.transform.localPosition.x, this.BasePos.y + scrollOffset, scrollPanel.transform.localPosition.z);
			scrollPanel.clipOffset = new Vector4(scrollPanel.clipOffset.x, this.BaseOffset.y - scrollOffset);
		}
		else
		{
			scrollPanel.transform.localPosition = new Vector3(scrollPanel.transform.localPosition.x, this.BasePos.y, scrollPanel.transform.localPosition.z);
			scrollPanel.clipOffset = new Vector4(scrollPanel.clipOffset.x, this.BaseOffset.y);
		}
	}

	public void Send()
	{
		// Input that is empty or only whitespace goes to the tip at the end of the method instead.
		if (!string.IsNullOrEmpty(this.input.value.Trim()))
		{
			if (this.chatcontroller.m_eChannelStyle == ChatPool.e_ChannelStyle.World || this.chatcontroller.m_eChannelStyle == ChatPool.e_ChannelStyle.All)
			{
				// Outside the Germany and Indonesia areas, players below level 9 cannot post to
				// World or All.
				if (AccountControl.GetInstance().GetAreaType() != AreaType.Germany && AccountControl.GetInstance().GetAreaType() != AreaType.Indonesia && GameManager.GetInstance().GetPlayer().level < 9)
				{
					TipManager.GetInstance().ShowTip(41054, null, null, null, null);
					return;
				}
				// World and All have a 5-second cooldown measured with Time.time. The timestamp is
				// updated only after both checks pass, so a rejected attempt does not restart the
				// wait.
				if (Time.time - this.lastChatTime < 5f)
				{
					TipManager.GetInstance().ShowTip(41055, null, null, null, null);
					return;
				}
				this.lastChatTime = Time.time;
			}
			if (this.chatcontroller.m_eChannelStyle == ChatPool.e_ChannelStyle.Private && this.chatcontroller.m_privateTarget == null)
			{
				TipManager.GetInstance().ShowTip(20025, null, null, null, null);
				return;
			}
			Debug.Log(this.input.value.Trim());
			// A private message copies the target's identity and sets toMe to true, so the local
			// echo uses the "sent to" layout in ChatLineItem.InitWorldItem. In every branch the
			// text passes through ShieldedWordPool.CheckStr before it is sent or echoed.
			if (this.chatcontroller.m_eChannelStyle == ChatPool.e_ChannelStyle.Private)
			{
				Player player = GameManager.GetInstance().GetPlayer();
				ChatMsgInfo chatMsgInfo = new ChatMsgInfo();
				chatMsgInfo.style = this.chatcontroller.m_eChannelStyle;
				chatMsgInfo.chatstr = ShieldedWordPool.CheckStr(this.input.value.Trim());
				chatMsgInfo.playTeam = this.chatcontroller.m_privateTarget.playTeam;
				chatMsgInfo.playid = this.chatcontroller.m_privateTarget.playid;
				chatMsgInfo.playername = this.chatcontroller.m_privateTarget.playername;
				chatMsgInfo.VipLevel = this.chatcontroller.m_privateTarget.VipLevel;
				chatMsgInfo.toMe = true;
				chatMsgInfo.iconId = player.iconId;
				this.chatcontroller.Send(chatMsgInfo);
				this.input.value = string.Empty;
				// The sent message is added to the local pool right after sending, and the input
				// is cleared first.
				ChatPool.AddMessage(this.chatcontroller.m_eChannelStyle, chatMsgInfo);
			}
			else if (this.chatcontroller.m_eChannelStyle == ChatPool.e_ChannelStyle.Guild)
			{
				// This repeats the guild check in ChatController.Send. Without a guild, the typed
				// text stays in the input.
				if (this.guildController.MyGuild.id != 0u)
				{
					Player player = GameManager.GetInstance().GetPlayer();
					ChatMsgInfo chatMsgInfo = new ChatMsgInfo();
					chatMsgInfo.style = this.chatcontroller.m_eChannelStyle;
					chatMsgInfo.chatstr = ShieldedWordPool.CheckStr(this.input.value.Trim());
					// The school is stored in playTeam, which InitWorldItem uses to colour the
					// Team channel (1 is blue).
					chatMsgInfo.playTeam = (byte)player.school;
					chatMsgInfo.playid = (int)player.id;
					chatMsgInfo.playername = player.name;
					chatMsgInfo.iconId = player.iconId;
					chatMsgInfo.VipLevel = player.vipLevel;
					this.chatcontroller.Send(chatMsgInfo);
					this.input.value = string.Empty;
					ChatPool.AddMessage(this.chatcontroller.m_eChannelStyle, chatMsgInfo);
				}
				else
				{
					TipManager.GetInstance().ShowTip(1623, null, null, null, null);
				}
			}
			else
			{
				Player player = GameManager.GetInstance().GetPlayer();
				ChatMsgInfo chatMsgInfo = new ChatMsgInfo();
				chatMsgInfo.style = this.chatcontroller.m_eChannelStyle;
				chatMsgInfo.chatstr = ShieldedWordPool.CheckStr(this.input.value.Trim());
				chatMsgInfo.playTeam = (byte)player.school;
				chatMsgInfo.playid = (int)player.id;
				chatMsgInfo.playername = player.name;
				chatMsgInfo.iconId = player.iconId;
				chatMsgInfo.VipLevel = player.vipLevel;
				this.chatcontroller.Send(chatMsgInfo);
				this.input.value = string.Empty;
				ChatPool.AddMessage(this.chatcontroller.m_eChannelStyle, chatMsgInfo);
			}
			return;
		}
		TipManager.GetInstance().ShowTip(41053, null, null, null, null);
	}

	private void RegeditChatPanel(ChatPool.e_ChannelStyle style)
	{
		ChatPool.RegeditChatPanel(style);
		this.tableChannel.GetComponent<UITable>().Reposition();
	}

	public override void ReturnBack()
	{
		PanelManager.GetInstance().ShowPreviousWindow();
	}

	public void SetLastPos()
	{
		this.lastOffset = this.dragPanel.GetComponent<UIPanel>().clipOffset;
		this.lastPos = this.dragPanel.transform.localPosition;
	}

	public void UsefullWord()
	{
		if (this.WordLabel.activeSelf)
		{
			this.WordLabel.SetActive(false);
		}
		else
		{
			this.WordLabel.SetActive(true);
		}
	}

	public void WordChose(GameObject sender)
	{
		// The chosen phrase replaces the whole input, and its highlight is cleared before the
		// phrase list closes.
		this.input.value = (string)sender.GetComponent<WordLabelItem>().GetItemValue();
		sender.GetComponent<WordLabelItem>().higlight.gameObject.SetActive(false);
		this.WordLabel.SetActive(false);
	}

	/// <summary>
	/// Places the friend menu at the clicked line's height and makes that line's sender the private
	/// target, so a later private message goes to them. The add-friend button is hidden when the
	/// sender is already in the friend list.
	/// </summary>
	public void CheckPlayer(GameObject go)
	{
		this.ChatFriend.SetActive(true);
		this.ChatFriend.transform.position = new Vector3(0f, go.transform.position.y, 0f);
		FriendController friendController = (FriendController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Friend);
		this.chatcontroller.m_privateTarget = go.GetComponent<ChatLineItem>().m_MsgInfo;
		this.chatcontroller.selectPlayerID = this.chatcontroller.m_privateTarget.playid;
		this.chatcontroller.selectPlayerName = this.chatcontroller.m_privateTarget.playername;
		if (friendController.GetFromFriendList(go.GetComponent<ChatLineItem>().m_MsgInfo.playid) != null)
		{
			this.Btn_AddFriend.SetActive(false);
		}
		else
		{
			this.Btn_AddFriend.SetActive(true);
		}
	}

	private void AddFriend()
	{
		this.ChatFriend.SetActive(false);
		// Uses the target stored by CheckPlayer or by one of the private-chat entry points.
		FriendAction.GetInstance().MakeFriend(this.chatcontroller.m_privateTarget.playid);
	}

	public void ChatPrivate()
	{
		ChatController chatController = (ChatController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT);
		chatController.m_eChannelStyle = ChatPool.e_ChannelStyle.Private;
		// ChatFriend is null-checked here because this can run from FriendToChat or ChatController
		// before any line has been clicked.
		if (this.ChatFriend != null)
		{
			this.ChatFriend.SetActive(false);
		}
		this.togglePrivate.value = true;
		this.Refresh();
	}

	/// <summary>
	/// The first toggle that is on decides the channel, checked in the order All, Guild, Private.
	/// If none is on, the channel is left unchanged but the list is still refreshed.
	/// </summary>
	public void CheckChannel()
	{
		MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
		if (this.toggleAll.value)
		{
			this.chatcontroller.m_eChannelStyle = ChatPool.e_ChannelStyle.All;
		}
		else if (this.toggleArmy.value)
		{
			this.chatcontroller.m_eChannelStyle = ChatPool.e_ChannelStyle.Guild;
		}
		else if (this.togglePrivate.value)
		{
			this.chatcontroller.m_eChannelStyle = ChatPool.e_ChannelStyle.Private;
		}
		this.Refresh();
	}

	/// <summary>
	/// The target has only an id, name and icon, so its playTeam and VipLevel keep their default
	/// values when copied into private messages.
	/// </summary>
	public void FriendToChat(int id, string name, byte iconId)
	{
		ChatController chatController = (ChatController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT);
		ChatMsgInfo chatMsgInfo = new ChatMsgInfo();
		chatMsgInfo.playid = id;
		chatMsgInfo.playername = name;
		chatMsgInfo.iconId = iconId;
		chatController.m_privateTarget = chatMsgInfo;
		chatController.m_eChannelStyle = ChatPool.e_ChannelStyle.Private;
		this.ChatPrivate();
	}

	public void HideChatFriend()
	{
		this.ChatFriend.SetActive(false);
	}

	public void OpenDetailPanel()
	{
		this.detailPanel.SetActive(true);
	}

	public void CloseDetailPanel()
	{
		this.detailPanel.SetActive(false);
	}

	public void ViewPlayerInfo()
	{
		// The detail panel opens right after the request is sent, before any reply has filled it.
		ChatAction.GetInstance().ApplyViewPlayer();
		this.ChatFriend.SetActive(false);
		this.detailPanel.SetActive(true);
	}

	public void playerPK()
	{
		// Only sends the PK request and changes no local state.
		ChatAction.GetInstance().ApplyPK();
	}
}
