/*
 * Handles the player-level network messages. ProcessMessage routes each incoming id to an On*
 * handler. Each handler reads fields from the ByteBuffer in a fixed order and updates the shared
 * Player held by GameManager. The request methods build a buffer and send it with NetMsg.SendMsg.
 * Login runs in this order: InitPlayer sends 1105; OnInitPlayer may open role creation;
 * RegistPlayer sends 1107; on success OnRegistPlayer sets isRegisterPlayer and calls InitPlayer
 * again. OnApplyPlayer then builds the Player and runs the first-creation steps once. OnLoginMsg
 * unpacks a bundle of sub-messages and passes each to MainAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClientNet;
using Util;
/// <summary>
/// One entry of the function shield list, built by OnApplyFunctionShieldState and stored in the
/// player's functionShieldDic under its id.
/// </summary>
public class FunctionShieldInfo{

public FunctionShieldType id;
public FunctionShieldState state;
}


public class PlayerAction:IAction{
	static PlayerAction instance;
	
	/// <summary>
	/// Set by OnRegistPlayer after a successful creation, and read and cleared by OnApplyPlayer, so
	/// the creation-only steps run for only the next player data received.
	/// </summary>
	public bool isRegisterPlayer=false;
    
	/// <summary>
	/// The instance is created on the first call and returned on every later call.
	/// </summary>
	public static PlayerAction GetInstance()
	{
		if (instance == null)
		{
			instance = new PlayerAction();
		}
		
		return instance;
	}
    /// <summary>
    /// Every listed id goes to exactly one handler, which consumes its payload from the buffer. Any
    /// other id throws, so an unrecognised message stops processing instead of being skipped.
    /// </summary>
    public void ProcessMessage(ushort msgId,ByteBuffer buffer)
    {
        switch (msgId)
        {
                
			case 1102:
                OnApplyPlayer(buffer);
                break;
            case 1106:
                OnInitPlayer(buffer);
                break;
			case 1108:
                OnRegistPlayer(buffer);
                break;
            case 1112:
                OnSetPlayerName(buffer);
                break;
            case 1116:
                OnSetTeam(buffer);
                break;
			case 1124:
				OnDelAccount(buffer);
				break;
			case 1118:
				OnApplySavePlayerIcon(buffer);
				break;

            case 1120:
                OnApplyLvMax(buffer);
                break;

            case 1126:
                OnApplyFunctionShieldState(buffer);
                break;
            case 1130:
                OnApplyGetPlayerMilitaryRank(buffer);
                break;

            //登陆时附带的信息
            case 10000:
                // Message 10000 carries several messages packed together and is unpacked by
                // OnLoginMsg.
                OnLoginMsg(buffer);
                break;
            default:
                throw new System.Exception("Not Find Receive Function,ID = " + msgId);
        }
    }


    public void InitPlayer(uint accountId,string mess)
    {
        // Runs as a coroutine on GameManager because the China path may wait across several frames
        // before anything is sent.
        GameManager.GetInstance().StartCoroutine(InitPlayerE(accountId,mess));
    }
	
	IEnumerator InitPlayerE(uint accountId,string mess)
	{
		if(AccountControl.GetInstance().GetAreaType() == AreaType.China)
		{
			yield return GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().GetExamineSign(accountId,mess));	
			
			// Polls once per second until the examine-sign result has arrived; the send below
			// waits for as long as the flag stays false.
			while(!AccountControl.isGetExamineSign)
			{
				yield return new WaitForSeconds(1.0f);
			}

			if(AccountControl.isExamineMode)
			{
				yield return GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ReloadPool());
			}
		}
		
        // Ends the LOGINING loading step before a new loading screen is started for the player
        // data.
        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
        LoadingControl.GetInstance().StartLoading(0, false, 0f);
        // Body layout: account id, mess, custom channel id, server id and GM byte, followed by a
        // channel-specific tail of three strings. The sender must match this order exactly.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt32(accountId);
        buffer.WriteStringByInt16(mess);
		buffer.WriteInt32(AccountControl.GetCustomChannel());  //渠道ID
        buffer.WriteInt32(AccountControl.GetInstance().currentServerId);  //服务器ID
        buffer.WriteByte(AccountControl.GetInstance().GetAccount().isGM);
		if(AccountControl.Channel == ChannelType.Android_LanGang)
		{
			buffer.WriteStringByInt16(GameManager.GetMacAddress());
			buffer.WriteStringByInt16(LanGangSDK.GetInstance().GetChannelCode());
			buffer.WriteStringByInt16(LanGangSDK.GetInstance().GetUID());
		}
        else if (AccountControl.Channel == ChannelType.Android_EFun)
        {
            buffer.WriteStringByInt16(GameManager.GetDeviceID());
            // A fixed channel string; the next branch writes a different one in the same slot.
            string channel = "1400";
            buffer.WriteStringByInt16(channel);
            buffer.WriteStringByInt16(EFunState.userid);
        }
        else if (AccountControl.Channel == ChannelType.Android_Indonesia)
        {
            buffer.WriteStringByInt16(GameManager.GetDeviceID());
            string channel = "1500";
            buffer.WriteStringByInt16(channel);
            buffer.WriteStringByInt16(EFunState.userid);
        }
		else if(AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
		{
			// For Russian-area channels other than the three checked, UserId is still written, as
			// an empty string.
			string UserId = string.Empty;
			if(AccountControl.Channel == ChannelType.Android_FaceBook)
			{
				UserId = FaceBookSdk.GetUserId();
			}else if(AccountControl.Channel == ChannelType.Android_VK)
			{
				UserId = VkSdk.GetUserId();
			}else if(AccountControl.Channel == ChannelType.Android_RusChengYou)
			{
				UserId = accountId.ToString();
			}
			
			buffer.WriteStringByInt16(UniCloud.DeviceId);

			buffer.WriteStringByInt16("Android");
			UnityEngine.Debug.Log("Platform=Android");
			buffer.WriteStringByInt16(UserId.ToString());
		}

		
        NetMsg.SendMsg(1105, buffer);
		yield break;
    }

    public void OnInitPlayer(ByteBuffer buffer)
    {
        uint isNewPlayer = 0;
        // A nonzero value opens role creation. Zero does nothing here.
        buffer.ReadUInt32(out isNewPlayer);
        if (isNewPlayer > 0)
        {
			ApplyPlayer();
			// In the Germany and Indonesia areas, the military rank is also requested when the
			// value is nonzero.
			if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany ||
			    AccountControl.GetInstance().GetAreaType() == AreaType.Indonesia)
			{
				ApplyGetPlayerMilitaryRank();
			}
		}
    }

    public void ApplyPlayer()
    {
        PanelManager.GetInstance().ShowPanel(Config.CreateRolePanel);
    }
	
	public void OnApplyPlayer(ByteBuffer buffer)
    {
        // A fresh Player is created for each of these messages instead of reusing the current one.
        Player player = GameManager.GetInstance().NewPlayer();     
		// Reads must follow the sender's field order exactly. Every read advances the buffer,
		// including reads into locals, so dropping or reordering one shifts every later field.
		buffer.ReadUInt32(out player.id);
        buffer.ReadStringByInt16(out player.name);
        buffer.ReadInt32(out player.Account);
        buffer.ReadInt32(out player.exp);
        buffer.ReadByte(out player.level);
        buffer.ReadInt32(out player.Feat);
		buffer.ReadInt64(out player.LastTime);
        byte school = 0;
        buffer.ReadByte(out school);
        player.school = (SchoolType)school;
        UInt16 battlefieldId = 0;
        buffer.ReadUInt16(out battlefieldId);
        buffer.ReadInt32(out player.Diamond);
        buffer.ReadInt32(out player.gold);
        buffer.ReadInt32(out player.Iron);
        buffer.ReadInt32(out player.Oil);
        buffer.ReadInt32(out player.ColorMetal);
        buffer.ReadInt32(out player.PartsSpare);
        buffer.ReadInt32(out player.Score);
		Int16 Energy = 0;
		buffer.ReadInt16(out Energy);
		player.Energy = Energy;
        Int16 defindeSpeed = 0;
        buffer.ReadInt16(out defindeSpeed);
        Int16 fuel = 0;
        buffer.ReadInt16(out fuel);
        player.fuel = fuel;
		buffer.ReadInt32(out player.prestige);
        int mineDiamond, mineEquip;
        buffer.ReadInt32(out mineDiamond);
        buffer.ReadInt32(out mineEquip);
        buffer.ReadByte(out player.iconId);
        buffer.ReadInt32(out player.pvpPoint);

        buffer.ReadInt32(out player.guildPoint);
        buffer.ReadInt32(out player.captainPoint);
		buffer.ReadInt32(out player.FriendPoint);
		buffer.ReadInt32(out player.SailorSoul);

        // This derived setup runs only after all fields are read, because the level lookup needs
        // the level that was just read.
        player.SetLastLvAndExp(player.level, player.exp);
        // The level's experience and energy caps.
        LevelInfo levelInfo = LevelPool.GetLevelInfo(player.level);
        player.exp_max = levelInfo.needExp;
        player.MaxEnergy = levelInfo.maxEnergy;
        player.Init();
        // For example, iconId 3 gives "icon3".
        player.icon = "icon" + player.iconId;

        PanelManager.GetInstance().OnLogin();
        // Runs only for the player data that follows a successful registration. Clearing the flag
        // keeps later logins from repeating these steps.
        if (isRegisterPlayer == true)
		{
			if(AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
			{
				// In the Korea area, a new character immediately saves icon 10 through the normal
				// icon request.
				GetInstance().ApplySavePlayerIcon((byte)10);
			}
            AccountControl.GetInstance().SetExtData("createRole");
            isRegisterPlayer = false;

            PlayerPrefs.SetInt("ViewPosType", 2);

            string accountName = PlayerPrefs.GetString("loginName", string.Empty);

            //统计上传
			if(AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
			{
				UniCloud.trackRoleCreate(player.Account.ToString(),player.id.ToString(),AccountControl.GetInstance().currentServerId.ToString(),player.level,player.name);
			}
        }

		//统计上传
		if(AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
		{
			UniCloud.trackSignin(player.Account.ToString(),player.id.ToString(),AccountControl.GetInstance().currentServerId.ToString(),player.level);
		}

        AccountControl.GetInstance().SetExtData("enterServer");

        // Runs after the login and account data are set, on every player data message, whether or
        // not a character was just created.
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(22, "ENTER_GAME_SERVER"));
    }


    /// <summary>
    /// The layout differs from InitPlayer's: actorName comes after mess, and no GM byte is written.
    /// The channel-specific tail follows the same branches.
    /// </summary>
    public void RegistPlayer(uint accountId, string actorName, byte team,string mess)
    {
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false, 0f);
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt32(accountId);
        buffer.WriteStringByInt16(mess);
        buffer.WriteStringByInt16(actorName);
        buffer.WriteInt32(AccountControl.GetCustomChannel());  //渠道ID
        buffer.WriteInt32(AccountControl.GetInstance().currentServerId);  //服务器ID
		if (AccountControl.Channel == ChannelType.Android_LanGang)
		{
			buffer.WriteStringByInt16(GameManager.GetMacAddress());
			buffer.WriteStringByInt16(LanGangSDK.GetInstance().GetChannelCode());
			buffer.WriteStringByInt16(LanGangSDK.GetInstance().GetUID());
		}
        else if (AccountControl.Channel == ChannelType.Android_EFun)
        {
            buffer.WriteStringByInt16(GameManager.GetDeviceID());
            string channel = "1400";
            buffer.WriteStringByInt16(channel);
            buffer.WriteStringByInt16(EFunState.userid);
        }
        else if (AccountControl.Channel == ChannelType.Android_Indonesia)
        {
            buffer.WriteStringByInt16(GameManager.GetDeviceID());
            string channel = "1500";
            buffer.WriteStringByInt16(channel);
            buffer.WriteStringByInt16(EFunState.userid);
        }
		else if(AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
		{
			string UserId = string.Empty;
			if(AccountControl.Channel == ChannelType.Android_FaceBook)
			{
				UserId = FaceBookSdk.GetUserId();
			}else if(AccountControl.Channel == ChannelType.Android_VK)
			{
				UserId = VkSdk.GetUserId();
			}else if(AccountControl.Channel == ChannelType.Android_RusChengYou)
			{
				UserId = accountId.ToString();
			}
			
			buffer.WriteStringByInt16(UniCloud.DeviceId);

			// Only Android and iPhone write a platform string. On any other platform this slot is
			// omitted, and the tail holds two strings.
			switch(Application.platform)
			{
				
				case RuntimePlatform.Android:
					buffer.WriteStringByInt16("Android");
				break;
				case RuntimePlatform.IPhonePlayer:
					buffer.WriteStringByInt16("IOS");
				break;
			}
			buffer.WriteStringByInt16(UserId.ToString());
			Debug.Log("UerId="+UserId+" DeviceId="+UniCloud.DeviceId+"  udid="+AccountControl.udid);
		}

        NetMsg.SendMsg(1107, buffer);
        PlayerPrefs.SetInt("ViewPosType", 2);
    }

    /// <summary>
    /// 注册角色
    /// </summary>
    public void OnRegistPlayer(ByteBuffer buffer)
    {
        //是否创建成功
        uint result = 0;
        buffer.ReadUInt32(out result);
        // Any nonzero result counts as success. Zero leaves the flag unset and sends nothing.
        if (result > 0)
        {
            isRegisterPlayer = true;
            UnityEngine.Debug.Log("OnRegistActor : Success");
			
			#region //pre
			string accountName = PlayerPrefs.GetString("loginName", string.Empty);
			// Stores the account id under a key derived from the saved login name; for example,
			// login name "abc" gives key "loginId_abc". The uint is cast to int for storage.
			PlayerPrefs.SetInt("loginId_" + accountName, (int)AccountControl.udid);
			#endregion
			
			// Re-runs the login request with the stored account id and mess, so the new
			// character's data comes back through OnApplyPlayer with isRegisterPlayer set.
			InitPlayer(  AccountControl.udid , AccountControl.mess);
            PlayerPrefs.SetInt("ViewPosType", 2);
        }
        else
        {
        }
    }


    public void DelAccount()
    {
        // The delete request has no body.
        NetMsg.SendMsg(1123, null);
    }

    public void OnDelAccount(ByteBuffer buffer)
    {
        byte result;
        buffer.ReadByte(out result);
        //删除成功
        if (result == 1)
        {
			// Only result 1 acts. That channel logs out through its SDK and returns before the
			// relogin below; other channels start a relogin instead.
			if( AccountControl.Channel == ChannelType.Android_LanGang)
			{
				LanGangSDK.GetInstance().Logout();
				return;
			}
			#region //pre
			GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
			#endregion
			
        }
    }
    #region//preprocess
    /// <summary>
    /// 设置角色名称
    /// </summary>
    public void SetPlayerName(string name)
    {
        // The new name is sent as the only field. The current player is changed only when
        // OnSetPlayerName receives the reply.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(name);
        NetMsg.SendMsg(1111, buffer);
    }
	#endregion
    public void OnSetPlayerName(ByteBuffer buffer)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        // Reads the name straight into the current player before notifying the change-name panel.
        buffer.ReadStringByInt16(out player.name);
        ChangeNamePanel.GetInstance().ChangeNameSuccess();
    }
	
	//设置所属国家
    public void SetTeam(byte team)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The team byte is the only field. OnSetTeam stores the received byte as the player's
        // SchoolType.
        buffer.WriteByte(team);
        NetMsg.SendMsg(1115, buffer);
    }

    public void OnSetTeam(ByteBuffer buffer)
    {
        byte school = 0;
        buffer.ReadByte(out school);
        Player player = GameManager.GetInstance().GetPlayer();
        player.school = (SchoolType)school;
    }

	#region //preprocess

    public void ApplySavePlayerIcon(byte iconId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(iconId);
        NetMsg.SendMsg(1117, buffer);
    }

    public void OnApplySavePlayerIcon(ByteBuffer readBytes)
    {
        byte iconId = 0;
        readBytes.ReadByte(out iconId);
        // Both the icon string and the icon id are updated before the current panel is refreshed,
        // so the panel reads consistent values.
        GameManager.GetInstance().GetPlayer().icon = "icon" + iconId;
        GameManager.GetInstance().GetPlayer().iconId = iconId;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
	#endregion
    public void ApplyLvMax()
    {
        ByteBuffer buffer = new ByteBuffer();

        short channelId = (short)AccountControl.Channel;
        // The request is sent with an empty body.
        NetMsg.SendMsg(1119, buffer);
    }


    public void OnApplyLvMax(ByteBuffer readBytes)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        // The reply is a single byte, read straight into MaxLv.
        readBytes.ReadByte(out player.MaxLv);
    }

    public void ApplyFunctionShieldState()
    {
        NetMsg.SendMsg(1125, null);
    }
    public void OnApplyFunctionShieldState(ByteBuffer readBytes)
    {
        
        byte count;
        readBytes.ReadByte(out count);
        // Clears the dictionary first, so each message replaces the whole set. A count of zero
        // leaves it empty.
        GameManager.GetInstance().GetPlayer().functionShieldDic.Clear();
        for (int i = 0; i < count; i++)
        {
            byte functionType;
            // Each entry is a type byte followed by a state byte.
            readBytes.ReadByte(out functionType);
            FunctionShieldInfo info = new FunctionShieldInfo();
            info.id = (FunctionShieldType)functionType;
            byte functionState;
            readBytes.ReadByte(out functionState);
            info.state = (FunctionShieldState)functionState;
            // Add throws if the same type appears twice in one message.
            GameManager.GetInstance().GetPlayer().functionShieldDic.Add(info.id, info);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
        // The panel refresh and notifications start only after every entry is stored.
        NotificationManager.GetInstance().StartNotification();
	}

    public void ApplyGetPlayerMilitaryRank()
    {
        NetMsg.SendMsg(1129, null);
    }

    public void OnApplyGetPlayerMilitaryRank(ByteBuffer readBytes)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        byte militaryRank;
        readBytes.ReadByte(out militaryRank);
        player.playerMilitaryRank = militaryRank;
    }

    public void ApplyShopComment(byte shopCommentType)
    {
        ByteBuffer bytes = new ByteBuffer();
        bytes.WriteByte(shopCommentType);
        NetMsg.SendMsg(1127, bytes);
    }

    //登陆信息包（登陆初始着陆会收到的信息，为了同时到达而附带到的此包中）
    void OnLoginMsg(ByteBuffer buffer)
    {
        byte loginCount;
        buffer.ReadByte(out loginCount);
        // The count is a byte, so at most 255 sub-messages are read. Each one is an id followed by
        // its own payload.
        for (byte i = 0; i < loginCount; i++)
        {
            ushort msgId = 0;
            buffer.ReadUInt16(out msgId);
            Debug.Log("LoginMsg: " + msgId);
            // Every sub-message shares this buffer. Each handler must consume exactly its own
            // payload so that the next id is read from the right position.
            MainAction.GetInstance().ProcessMessage(msgId, buffer);
        }
    }
}
