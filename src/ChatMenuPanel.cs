/*
 * A menu panel whose Click switches the chat handler to the private channel and opens the chat
 * panel. The handler is fetched in Start, so Click only works after Start has run.
 */
using UnityEngine;

public class ChatMenuPanel : BasePanel
{
	private ChatController chatcontroller;

	public GameObject fridendButton;

	public GameObject whisperButton;

	public GameObject dareButton;

	private void Start()
	{
		this.chatcontroller = (ChatController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT);
	}

	public override void Refresh()
	{
	}

	private void Click()
	{
		this.chatcontroller.m_eChannelStyle = ChatPool.e_ChannelStyle.Private;
		PanelManager.GetInstance().ShowPanel(Config.ChatPanel, false, false);
	}
}
