/*
 * Sends and receives the network messages behind the system options screen through one shared
 * instance. ProcessMessage routes each incoming message id to a handler, which reads fields from
 * the buffer in a fixed order. The handler then writes the result into DuiHuanState, the current
 * player's GmOnline handler or a tip popup, and most handlers then refresh the current panel. The
 * send methods build a ByteBuffer and post it with NetMsg.SendMsg. ApplyDuiHuan also keeps the
 * submitted code so its result handler can use it later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClientNet;

public class SystemOptionAction : IAction
{
	/// <summary>
	/// Set only by OnApplyDuiHuanState: true after a reply byte of 1, false after any other byte.
	/// </summary>
	public bool DuiHuanState;
	private string giftCode;
	/// <summary>
	/// Created lazily by GetInstance, so every caller shares this one object, and with it
	/// DuiHuanState and giftCode.
	/// </summary>
	private static SystemOptionAction instance;
	public static SystemOptionAction GetInstance()
	{
		if (instance == null)
		{
			instance = new SystemOptionAction();
		}
		return instance;
	}

	/// <summary>
	/// Looked up from the current player on every access rather than cached, so it follows
	/// whichever player GameManager holds at that moment.
	/// </summary>
	private GmOnLineContoller gmonlineController
	{
		get
		{
			return (GmOnLineContoller)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline);
		}
	}


	#region IAction Members

	public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
	{
		// Ids not listed fall through to default and are dropped without reading the buffer.
		switch (msgId)
		{
			case 3402:
				{
					OnApplyDuiHuan(readBytes);
				}
				break;
			case 3404:
				{
					OnApplyDuiHuanState(readBytes);
				}
				break;
			case 3406:
				{
					OnGetReward(readBytes);
				}
				break;
			case 3482:
				{
					getGmInfoList(readBytes);
				}
				break;
			case 3486:
				{	
					getGmReplyInfoState(readBytes);

				}
				break;
			case 3484:
				{
					getSendNums(readBytes);
				}
				break;
			default:
				break;
		}
	}

	#endregion


	public void SendSpread(int id)
	{
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		buffer.WriteInt32(id);
		NetMsg.SendMsg(3405, buffer);
	}

	public void ApplyDuiHuan(string code)
	{
		giftCode = code;
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		// The code goes out with a 16-bit length prefix; on Android_LanGang a second prefixed
		// string, the SDK user name, follows it, so the message layout depends on the channel.
		buffer.WriteStringByInt16(code);
		if (AccountControl.Channel == ChannelType.Android_LanGang)
		{
			buffer.WriteStringByInt16(LanGangSDK.GetInstance().GetUserName());
		}
		NetMsg.SendMsg(3401, buffer);
	}

	public void sendStartGameGMInfo()
	{
		NetMsg.SendMsg(3485, null);
	}

	public void getGmReplyInfoState(Util.ByteBuffer buffer)
	{
		byte state;
		buffer.ReadByte(out state);
		gmonlineController.gmReplyState = state;
	}

	public void getGmInfo()
	{
		NetMsg.SendMsg(3481, null);
	}

	public void getGmInfoList(Util.ByteBuffer buffer)
	{
		// Two counts arrive: the first is stored as asknums and the second sets how many records
		// follow. Each record is an Int32 id, three bytes (status, sort, type) and three
		// length-prefixed strings in the order title, text, reply. Reading them in any other order
		// would shift every later field.
		byte askNum;
		buffer.ReadByte(out askNum);
		gmonlineController.asknums = askNum;
		byte lastAskNum;
		buffer.ReadByte(out lastAskNum);
		if (gmonlineController.myaskinfo != null)
		{
			gmonlineController.myaskinfo.Clear();
		}
		for (int i = 0; i < lastAskNum; i++)
		{
			int id; buffer.ReadInt32(out id);
			byte status; buffer.ReadByte(out status);
			byte sort; buffer.ReadByte(out sort);
			byte type; buffer.ReadByte(out type);
			string title; buffer.ReadStringByInt16(out title);
			string text; buffer.ReadStringByInt16(out text);
			string reply; buffer.ReadStringByInt16(out reply);
			myAskItemInfo item = new myAskItemInfo();
			item.askid = id;
			item.status = status;
			// Every item stores the record count from the second byte, not asknums.
			item.askNums = lastAskNum;
			item.askSort = sort;
			item.askType = type;
			item.GmReplyDesc = reply;
			item.askTitle = title;
			item.myAskQuestionsDescInfo = text;
			gmonlineController.myaskinfo.Add(item);

		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void SendGM(string title, string desc, byte type)
	{
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		buffer.WriteByte(type);
		buffer.WriteStringByInt16(title);
		buffer.WriteStringByInt16(desc);
		NetMsg.SendMsg(3483, buffer);
		// Loading ends right after the send, without waiting for any reply.
		LoadingControl.GetInstance().EndLoading(0);
	}

	public void getSendNums(Util.ByteBuffer buffer)
	{
		byte askNum;
		buffer.ReadByte(out askNum);
		gmonlineController.asknums = askNum;

		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void OnApplyDuiHuan(Util.ByteBuffer buffer)
	{
		byte resultCode;

		buffer.ReadByte(out resultCode);
		// Result codes 0, 2 and 3 each show their own tip; any other value, such as 1 or 4, falls
		// to the last branch.
		if (resultCode == 0)
		{
			TipManager.GetInstance().ShowTip(42002);
		}
		else if (resultCode == 2)
		{
			TipManager.GetInstance().ShowTip(42003);
		}
		else if (resultCode == 3)
		{
			TipManager.GetInstance().ShowTip(42005);
		}
		else
		{
			TipManager.GetInstance().ShowTip(42001);
			if (AccountControl.Channel == ChannelType.Android_Mzw)
			{
				// Passes the code saved by ApplyDuiHuan; if ApplyDuiHuan was never called,
				// giftCode is still null here.
				MzwSdk.giftCode(giftCode);
			}
		}
	}

	public void ApplyDuiHuanState()
	{
		NetMsg.SendMsg(3403, null);
	}

	public void OnApplyDuiHuanState(Util.ByteBuffer buffer)
	{
		byte resultNum;

		buffer.ReadByte(out resultNum);

		if (resultNum == 1)
		{
			DuiHuanState = true;
		}
		else
		{
			DuiHuanState = false;
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void OnGetReward(Util.ByteBuffer buffer)
	{
		List<RewardData> rewardList = new List<RewardData>();
		byte rewardNum;

		buffer.ReadByte(out rewardNum);

		// Each reward takes 7 bytes: a type byte, a UInt16 id and an Int32 count. A count byte of
		// 0 passes an empty list to ShowAddItem.
		for (int i = 0; i < rewardNum; i++)
		{
			byte rewardType;
			buffer.ReadByte(out rewardType);
			ushort rewardID;
			buffer.ReadUInt16(out rewardID);
			int rewardCount;
			buffer.ReadInt32(out rewardCount);

			RewardData rewardData = new RewardData();
			rewardData.rewardType = rewardType;
			rewardData.rewardId = rewardID;
			rewardData.rewardCount = rewardCount;
			rewardList.Add(rewardData);
		}
		TipManager.GetInstance().ShowAddItem(rewardList);
	}
	public void ApplyShopComment(byte shopCommentType)
    {
		// StartCoroutine needs a MonoBehaviour, and this class is not one, so the coroutine runs
		// on GameManager.
		GameManager.GetInstance().StartCoroutine(ApplyShopCommentE(shopCommentType));
    }
    public IEnumerator ApplyShopCommentE(byte shopCommentType)
    {
		// Waits at least one second, then polls once a second until NetManager reports a
		// connection. The send therefore only happens while connected, and the coroutine keeps
		// waiting if the connection never comes.
		yield return new WaitForSeconds(1f);
		while (NetManager.GetInstance().Connected == false)
		{
			yield return new WaitForSeconds(1f);
		}
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		buffer.WriteByte(shopCommentType);
		NetMsg.SendMsg(3411, buffer);
		// Type 1 marks the comment prompt for this player id and any other type marks the fans
		// prompt; e.g. player id 1234 with type 1 stores CommentTip1234 = 1.
		if(shopCommentType == 1)
        {
			PlayerPrefs.SetInt("CommentTip" + GameManager.GetInstance().GetPlayer().id, 1);
        }
        else
        {
			PlayerPrefs.SetInt("FacebookFansTip" + GameManager.GetInstance().GetPlayer().id, 1);
        }
	}
}
