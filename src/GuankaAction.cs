/*
 * Client side of the stage protocol. ProcessMessage routes incoming even message ids from 1602 to
 * 1622 to reader methods, and request methods such as ApplyStartBattle and GuankaEnd send odd ids
 * from 1607 to 1619. Each reader pulls fields from the ByteBuffer in a fixed order and writes them
 * into the GuankaController, BattleController, OfficerHandler or SailorController fetched from the
 * current player. Field order and widths must match the server exactly, because a skipped or
 * mis-sized read shifts every later field.
 */
using UnityEngine;
using GameClientNet;
using System.Collections.Generic;
using Util;

public class GuankaAction : IAction
{
	
	/// <summary>
	/// Shared instance, created on the first GetInstance call.
	/// </summary>
	private static GuankaAction instance = null;

	/// <summary>
	/// Looked up from the player on every access rather than cached, so it follows whichever player
	/// GameManager currently holds.
	/// </summary>
	private GuankaController guankaController
	{
		get {return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;}
	}

	private BattleController battleController
	{
		get {return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;}
	}

	private OfficerHandler captainController
	{
		get {return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;}
	}

	private SailorController sailorController
	{
		get {return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;}
	}
	
	public static GuankaAction GetInstance()
	{
		if (instance == null)
		{
			instance = new GuankaAction();
		}
		
		return instance;
	}

	/// <summary>
	/// Only the listed ids are handled; any other id is logged and then throws, so the caller sees
	/// an exception for an unknown message.
	/// </summary>
	public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
	{
		switch (msgId)
		{
		case 1602:
			OnApplyGuanka(readBytes);
			break;
		case 1604:
			NewScene(readBytes);
			break;
		case 1606:
			NewGuanka(readBytes);
			break;
		case 1608:
			OnApplyStartBattle(readBytes);
			break;
		case 1610:
			GuankaEndResult(readBytes);
		break;
		case 1612:
			OnApplyGuankaInfo(readBytes);
			break;
		case 1614:
			OnApplyMopUp(readBytes);
			break;
		case 1616:
			OnReSetGuankaCount(readBytes);
			break;
		case 1620:
			OnApplyOpenBox(readBytes);
			break;
		case 1622:
			OnCatchCapOrSailor(readBytes);
			break;
		default: 
			Debug.LogError("未定义的消息号");
			throw new System.Exception( "Not Find Receive Function,ID = " + msgId);
		}
	}
	
	/*发送关卡信息请求*/
	public void ApplyGuanka()
	{
	}

	/*收到服务器所有信息*/
	public void OnApplyGuanka(ByteBuffer readBytes)
	{
		GuankaController handler = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);

		// Read only to advance the buffer; the value isn't stored.
		short sweepTime;
		readBytes.ReadInt16(out sweepTime);

		short curSweepCount;
		readBytes.ReadInt16(out curSweepCount);

		handler.CurrentSweepCount = curSweepCount;

		// Scene block: a byte count, then per scene an Int16 id, a state byte and three box-state
		// bytes.
		byte sceneCount;
		readBytes.ReadByte(out sceneCount);
		for (int i = 0; i < sceneCount; i++)
		{
			short id;
			readBytes.ReadInt16(out id);

			GuankaSceneInfo info = handler.GetSceneInfo(id);
			// A missing scene is logged and its fields are read past.
			if (info != null) info.State = GuankaState.OPEN;
			else Debug.LogError("场景ID不存在. ID=" + id);

			// The server's state byte replaces the OPEN just assigned.
			byte state;
			readBytes.ReadByte(out state);
			if (info != null) info.State = (GuankaState)state;

			byte box1;
			readBytes.ReadByte(out box1);
			if (info != null) info.BoxStateList[0] = box1;

			byte box2;
			readBytes.ReadByte(out box2);
			if (info != null) info.BoxStateList[1] = box2;

			byte box3;
			readBytes.ReadByte(out box3);
			if (info != null) info.BoxStateList[2] = box3;

			// Each scene not CLOSE overwrites CurrentSceneInfo, so the last open scene in server
			// order ends up current.
			if (info != null && info.State != GuankaState.CLOSE) handler.CurrentSceneInfo = info;
		}

		// Map block: an Int16 count, then per map an Int16 id, UInt16 challenge count, and state,
		// star and reset bytes; all are read even when the pool lacks the id, keeping the buffer
		// aligned.
		short count;
		readBytes.ReadInt16(out count);
		for (int i = 0; i < count; i++)
		{
			short id;
			readBytes.ReadInt16(out id);
			GuankaMapInfo info = GuankaPool.GetInstance().GetGuankaInfo(id);

			//计算关卡战斗次数
			ushort challengeNum;
			readBytes.ReadUInt16(out challengeNum);

			byte state;
			readBytes.ReadByte(out state);

			byte starNum;
			readBytes.ReadByte(out starNum);

			byte resetCount;
			readBytes.ReadByte(out resetCount);

			if (info != null)
			{
				info.challengeNum = challengeNum;
				info.State = (GuankaState)state;
				info.StarNums = starNum;
				info.reSetCount = resetCount;

				// MapList is only appended to here, so the same map arriving twice is added twice.
				handler.MapList.Add(info);

				// The map whose level equals CurrentGuankaLevel becomes the shown map; if several
				// match, the last one wins.
				if (handler.CurrentGuankaLevel == info.GetLevel())
				{
					handler.CurShowMapInfo = info;
				}
			}
		}
		
		// Turns true only after both blocks are fully read.
		handler.isFinish = true;
	}
	
	/*发送关卡结算*/
	public void GuankaEnd(short GuankaID, byte Score, byte IsShaoDang)
	{
		// Writes the stage id and score; IsShaoDang isn't sent, it only marks the battle won
		// locally when equal to 1.
		ByteBuffer buffer = new ByteBuffer();
		buffer.WriteInt16(GuankaID);
		buffer.WriteByte(Score);
		if (IsShaoDang == 1)
		{
			BattleController battleController = (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
			battleController.IsWin = true;
		}
		
		GuankaController guankaController = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
		// GetMapInfo must find GuankaID. Stars only rise: stored 2 with Score 3 becomes 3, stored
		// 3 with Score 1 stays 3.
		if (guankaController.GetMapInfo(GuankaID).StarNums < Score)
			guankaController.GetMapInfo(GuankaID).StarNums = Score;
		
		NetMsg.SendMsg(1609, buffer);
	}
	
	/*收到新关卡请求*/
	public void NewGuanka(ByteBuffer readBytes)
	{
		// Unlocks a stage: the pooled info is marked OPEN, appended to MapList and kept as
		// newGuankaInfo, then the shown map moves to GetNowLastMap. A null from GuankaPool would
		// throw at the State assignment.
		short id;
		readBytes.ReadInt16(out id);

		GuankaController guanka = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
		GuankaMapInfo mapInfo = GuankaPool.GetInstance().GetGuankaInfo(id);

		mapInfo.State = GuankaState.OPEN;

		guanka.MapList.Add(mapInfo);
		guanka.newGuankaInfo = mapInfo;

		guanka.CurShowMapInfo = guanka.GetNowLastMap();

		// In the America area only, unlocking level 1 or level 2 reports dungeonp0 or dungeonp1 to
		// the SDK with player level, exp, stage id and fight power; other levels report nothing.
		if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
		{
			if (mapInfo.level == 1)
			{
				DraviTraGameSDK.submitExtendData("dungeonp0", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, id, GameManager.GetInstance().GetPlayer().fightPower, 0, 0, 0);
			}
			else if (mapInfo.level == 2)
			{
				DraviTraGameSDK.submitExtendData("dungeonp1", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, id, GameManager.GetInstance().GetPlayer().fightPower, 0, 0, 0);
			}
		}
	}

	/*收到新场景请求*/
	public void NewScene(ByteBuffer readBytes)
	{
		// An unknown scene id still sets NeedShowWorldMap; only the OPEN state and newSceneInfo
		// are skipped.
		short id;
		readBytes.ReadInt16(out id);

		GuankaController guanka = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);

		GuankaSceneInfo sceneInfo = guanka.GetSceneInfo(id);

		if (sceneInfo != null)
		{
			sceneInfo.State = GuankaState.OPEN;
			guanka.newSceneInfo = sceneInfo;
		}
		
		guanka.NeedShowWorldMap = true;
	}
	
	/*收到关卡挑战次数变化请求*/
	public void GuankaChallengeNum(ByteBuffer readBytes)
	{
		// The count arrives as a single byte here, while the other readers take it as 16 bits.
		short mapId;
		readBytes.ReadInt16(out mapId);
		
		byte num;
		readBytes.ReadByte(out num);
		
		GuankaPool.GetInstance().GetGuankaInfo(mapId).challengeNum = num;
	}
	
	/*收到关卡结束结果*/
	public void GuankaEndResult(ByteBuffer readBytes)
	{
		BattleController battle = (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
		GuankaController guanka = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
		
		// Layout: Int16 map id, UInt16 challenge count, first-win goods, Int32 exp, currencies,
		// dropped goods, Int32 total exp, then captain records.
		short mapId;
		readBytes.ReadInt16(out mapId);

		ushort challengeNum = 0;
		readBytes.ReadUInt16(out challengeNum);

		// GetMapInfo must find mapId; the map is marked PASS before any rewards are read.
		GuankaMapInfo info = guanka.GetMapInfo(mapId);
		info.challengeNum = challengeNum;
		info.State = GuankaState.PASS;
		
		//物品首次战胜奖励
		byte goodsNum = 0;
		readBytes.ReadByte(out goodsNum);
		// Each first-win entry is a UInt16 id and count; repeated ids sum, so id 7 with 2 then 3
		// holds 5, and the dictionary isn't cleared here, so earlier entries add up too.
		for (int i = 0; i < goodsNum; i++)
		{
			ushort goodId = 0;
			ushort goodCount = 0;
			
			readBytes.ReadUInt16(out goodId);
			readBytes.ReadUInt16(out goodCount);

			if (battle.firstRewardGoods.ContainsKey(goodId))
			{
				battle.firstRewardGoods[goodId] = battle.firstRewardGoods[goodId] + goodCount;
			}
			else
			{
				battle.firstRewardGoods.Add(goodId, goodCount);
			}
		}

		int exp;
		readBytes.ReadInt32(out exp); //经验
		battle.ExpNum = exp;

		//货币列表
		byte currencyCount;
		readBytes.ReadByte(out currencyCount);
		// Each currency is a type byte plus an Int32 amount, appended to Reward_Currency even when
		// the amount is zero.
		for (int i = 0; i < currencyCount; i++)
		{
			byte type;
			readBytes.ReadByte(out type);
			
			int num;
			readBytes.ReadInt32(out num); //货币数量
			
			Currency cInfo = new Currency();
			cInfo.type = (Currency.CURRENCY_TYPE)type;
			cInfo.restAmount = num;
			
			battle.Reward_Currency.Add(cInfo);
		}

		//物品奖励
		byte goodsCount;
		readBytes.ReadByte(out goodsCount);
		//掉落的物品信息
		for (int i = 0; i < goodsCount; i++)
		{
			short goodId;
			readBytes.ReadInt16(out goodId);
			
			short goodCount;
			readBytes.ReadInt16(out goodCount);
			
			if (battle.Goods.ContainsKey(goodId))
			{
				battle.Goods[goodId] = battle.Goods[goodId] + goodCount;
			}
			else
			{
				battle.Goods.Add(goodId, goodCount);	
			}
		}

		// Taken from the map's own winPractice, not from the message.
		battle.CaptainPoint = info.winPractice;

		// The report panel opens and any current guide step is finished before the remaining
		// fields are read, so the captain updates below land after ShowPanel returns.
		PanelManager.GetInstance().ShowPanel(Config.BattleReportPanel , false ,true);
		
		GuideController guideController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
		
		if(guideController.CurGuide !=null)
		{
			guideController.FinishCurGuideOnServer();
		}
		
		int totalExp;
		readBytes.ReadInt32(out totalExp); //总的经验变化
		
		byte captainCount;
		readBytes.ReadByte(out captainCount);
		// Each captain record is an Int32 id, a level byte and an Int32 exp.
		for (int i = 0; i < captainCount; i++)
		{
			int id;
			readBytes.ReadInt32(out id);

			byte level;
			readBytes.ReadByte(out level);

			int exp_change;
			readBytes.ReadInt32(out exp_change);
			// 将旧的经验数值记录
			Officer captain = captainController.GetOfficer(id);
			captain.SetLastLVandExp(captain.level, captain.currentExp);
			// 判断是否有升级
			if (level > captain.level) captain.isUpgraded = true;
			else captain.isUpgraded = false;
			captain.level = level;
			captain.currentExp = exp_change;
		}

		// The total experience change is kept on the stage controller, separate from the
		// per-battle ExpNum.
		guanka.captainExp = totalExp;
	}
	
	/*请求开始扫荡*/
	public void ApplyMopUp(bool isMopUpOnce)
	{
		// A single sweep sends type 1, anything else sends 10; OnApplyMopUp reads a byte in the
		// same position and parses that many sweep records.
		byte buttonType = 0;
		if (isMopUpOnce)
		{
			buttonType = 1;
		}
		else
		{
			buttonType = 10;
		}
		
		ByteBuffer buffer = new ByteBuffer();
		// CurrentMapInfo must already be set; its id is narrowed to a short for the message.
		buffer.WriteInt16((short)guankaController.CurrentMapInfo.id);
		buffer.WriteByte(buttonType);
		
		NetMsg.SendMsg(1613, buffer);
	}
	
	/*收到扫荡结果*/
	public void OnApplyMopUp(ByteBuffer readBytes)
	{
		// Header order: UInt16 map id, UInt16 challenge count, UInt16 sweep count, then the record
		// count byte.
		ushort mapId = 0;
		byte buttonType = 0;
		ushort challengeNum = 0;
		ushort currentSweepTime = 0;
		List<MopUpFight> mopUpFightList = new List<MopUpFight>();
		readBytes.ReadUInt16(out mapId);
		readBytes.ReadUInt16(out challengeNum);
		readBytes.ReadUInt16(out currentSweepTime);
		readBytes.ReadByte(out buttonType);
		
		// GetMapInfo must find mapId, or the assignment throws.
		GuankaMapInfo mapInfo = guankaController.GetMapInfo(mapId);
		mapInfo.challengeNum = challengeNum;
		guankaController.CurrentSweepCount = currentSweepTime;
		// Per record: Int32 exp, a currency count byte with a type byte and Int32 amount each,
		// then a goods count byte with a UInt16 id and UInt16 count each.
		for (int i = 0; i < buttonType; i++)
		{
			byte goodsCount = 0;
			int exp = 0;
			int currencyCount = 0;
			int totalExp = 0;
			MopUpFight mopUpFight = new MopUpFight();
			
			//奖励经验
			readBytes.ReadInt32(out totalExp);
			mopUpFight.exp = totalExp;
			byte currencyNum;
			readBytes.ReadByte(out currencyNum);
			for (int j = 0; j < currencyNum; j++)
			{
				byte type;
				readBytes.ReadByte(out type);
				
				int num;
				readBytes.ReadInt32(out num); //货币数量
				
				Currency cInfo = new Currency();
				cInfo.type = (Currency.CURRENCY_TYPE)type;
				cInfo.restAmount = num;
				
				// Zero amounts are read to keep alignment but left out of the list.
				if(cInfo.restAmount!=0)
				{
					mopUpFight.currencyList.Add(cInfo);
				}
			}
			
			//奖励物品List
			readBytes.ReadByte(out goodsCount);
			// fightNum is 1-based, so the third record gets 3.
			mopUpFight.fightNum = i + 1;
			for (int j = 0; j < goodsCount; j++)
			{
				ushort goodsId = 0;
				ushort goodsNum = 0;
				MopUpGoodsInfo goodsInfo = new MopUpGoodsInfo();
				readBytes.ReadUInt16(out goodsId);
				readBytes.ReadUInt16(out goodsNum);
				
				goodsInfo.goodId = goodsId;
				goodsInfo.goodCount = goodsNum;
				mopUpFight.GetMopUpGoodsInfoList().Add(goodsInfo);
			}
			mopUpFightList.Add(mopUpFight);
		}
		//保存扫荡到的信息，打开结果面板
		guankaController.OnApplyMopUp(mopUpFightList);
	}
	
	/*请求战斗开始*/
	public void ApplyStartBattle(ushort mapId)
	{
		ByteBuffer buffer = new ByteBuffer();
		buffer.WriteUInt16(mapId);
		NetMsg.SendMsg(1607, buffer);
	}
	
	/*收到战斗开始*/
	public void OnApplyStartBattle(ByteBuffer readBytes)
	{
		ushort mapId = 0;
		readBytes.ReadUInt16(out mapId);
		
		// The started map becomes both current and shown before
		// BattleController.OnApplyStartBattle runs.
		guankaController.CurrentMapInfo = guankaController.GetMapInfo(mapId);
		
		guankaController.CurShowMapInfo = guankaController.CurrentMapInfo;
		battleController.OnApplyStartBattle(mapId);
	}
	
	/*重置关卡胜利次数*/
	public void ReSetGuankaCount(short guankaId)
	{
		ByteBuffer buffer = new ByteBuffer();
		buffer.WriteInt16(guankaId);
		NetMsg.SendMsg(1615, buffer);
	}
	
	/*收到重置关卡胜利次数*/
	public void OnReSetGuankaCount(ByteBuffer readBytes)
	{
		// Message is an Int16 id, a reset count byte and an Int16 reSetNeedDim.
		short guankaId = 0;
		readBytes.ReadInt16(out guankaId);
		
		byte resetCount = 0;
		readBytes.ReadByte(out resetCount);
		
		short reSetNeedDim;
		readBytes.ReadInt16(out reSetNeedDim);
		
		GuankaMapInfo guankaInfo = guankaController.GetMapInfo(guankaId);
		if(guankaInfo != null)
		{
			// The challenge count is restored locally to challengeMaxNum rather than taken from
			// the message.
			guankaInfo.challengeNum = guankaInfo.challengeMaxNum;
			guankaInfo.reSetCount = resetCount;
			guankaInfo.reSetNeedDim = reSetNeedDim;
		}
		// Runs even when the id is unknown.
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	
	/*请求关卡详细信息*/
	public void ApplyGuankaInfo(short guankaId)
	{
		ByteBuffer buffer = new ByteBuffer();
		buffer.WriteInt16(guankaId);
		NetMsg.SendMsg(1611, buffer);
	}
	
	/*收到关卡详细信息*/
	public void OnApplyGuankaInfo(ByteBuffer readBytes)
	{
		// Here challengeNum arrives as Int16, whereas 1602 and 1610 send it as UInt16.
		short id = 0;
		readBytes.ReadInt16(out id);
		
		short challengeNum = 0;
		readBytes.ReadInt16(out challengeNum);
		
		byte state = 0;
		readBytes.ReadByte(out state);
		
		byte starNum = 0;
		readBytes.ReadByte(out starNum);
		
		byte resetCount = 0;
		readBytes.ReadByte(out resetCount);
		
		short reSetNeedDim;
		readBytes.ReadInt16(out reSetNeedDim);
		
		GuankaMapInfo mapInfo = guankaController.GetMapInfo(id);
		if (mapInfo != null)
		{
			mapInfo.challengeNum = challengeNum;
			mapInfo.State = (GuankaState)state;
			mapInfo.StarNums = starNum;
			mapInfo.reSetCount = resetCount;
			mapInfo.reSetNeedDim = reSetNeedDim;
		} 
		// The detail view is shown only while a map panel exists; the current panel is refreshed
		// either way.
		if(GuankaMapPanel.GetInstance() != null)
		{
			GuankaMapPanel.GetInstance().ShowGuankaDetail();
		}  
		
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/*请求战斗失败*/
	public void ApplyGuankaFail(short id)
	{
		// Sends 1617 and ends loading at once, without waiting for a reply.
		ByteBuffer buffer = new ByteBuffer();
		buffer.WriteInt16(id);
		NetMsg.SendMsg(1617, buffer);
	    LoadingControl.GetInstance().EndLoading(0);
	}

	/*请求开宝箱*/
	public void ApplyOpenBox(GuankaSceneInfo info, byte pos)
	{
		// pos is 1-based; OnApplyOpenBox maps 1, 2 and 3 to BoxStateList indices 0, 1 and 2.
		ByteBuffer buffer = new ByteBuffer();
		buffer.WriteInt16((short)info.id);
		buffer.WriteByte(pos);
		NetMsg.SendMsg(1619, buffer);
	}

	/*收到开宝箱返回*/
	public void OnApplyOpenBox(ByteBuffer buffer)
	{
		ushort id;
		buffer.ReadUInt16(out id);

		byte pos;
		buffer.ReadByte(out pos);

		GuankaSceneInfo info = guankaController.GetSceneInfo(id);
		// The opened box gets state 2; a pos of 0 would index -1 and throw.
		info.BoxStateList[pos - 1] = 2;

		PanelManager.GetInstance().RefrushCurrentPanel();

		SceneRewardInfo reward = GuankaPool.GetInstance().GetRewardInfo(info.id);
		// A pos other than 1 to 3 shows no reward tip.
		switch (pos)
		{
		case 1:
			TipManager.GetInstance().ShowAddItem(reward.firstReward);
			break;
		case 2:
			TipManager.GetInstance().ShowAddItem(reward.secondReward);
			break;
		case 3:
			TipManager.GetInstance().ShowAddItem(reward.thirdReward);
			break;
		}
	}

	/*收到 抓捕船长/船员 返回*/
	public void OnCatchCapOrSailor(ByteBuffer buffer)
	{
		// Message is a type byte, an Int32 instance id and a UInt16 config id. Type 5 creates a
		// captain, type 6 a sailor; any other type still shows the tip, with only type and reward
		// id set.
		byte type;
		buffer.ReadByte(out type);
		int id;
		buffer.ReadInt32(out id);
		ushort infoId;
		buffer.ReadUInt16(out infoId);

		Debug.LogError("TYPE+++"+type+"ID+++"+id+"Info+++"+infoId);

		RewardData rewardData = new RewardData();
		rewardData.rewardType = type;
		rewardData.rewardId = infoId;
		if (type == 5)
		{
			SchoolHandler handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
			Officer newCap = captainController.NewOfficer(id, infoId);
			rewardData.SetOfficer(newCap);
			// Clears the school handler's IsNeedShowCapTips flag for this catch.
			handler.IsNeedShowCapTips = false;

			if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
			{
				// In the America area, quality 4 reports herocardA and anything above 4 reports
				// herocardS.
				if (newCap.officerInfo.quality >= 4)
				{
					if (newCap.officerInfo.quality == 4)
					{
						DraviTraGameSDK.submitExtendData("herocardA", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, infoId, 0, newCap.level, 0, 0);
					}
					else
					{
						DraviTraGameSDK.submitExtendData("herocardS", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, infoId, 0, newCap.level, 0, 0);
					}
				}
			}
		} 
		else if (type == 6)
		{
			SailorData data = new SailorData();
			data.id = id;
			data.infoId = infoId;
			sailorController.AddNewSailor(data);
			rewardData.SetSailor(data);

			if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
			{
				// Quality 4 reports crewcardA and exactly 5 reports crewcardS with tinyTypeId;
				// qualities above 5 report nothing.
				if (data.sailorInfo.quality >= 4)
				{
					if (data.sailorInfo.quality == 4)
					{
						DraviTraGameSDK.submitExtendData("crewcardA", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, data.infoId, 0, data.currentLv, 0, 0);
					}
					else if (data.sailorInfo.quality == 5)
					{
						DraviTraGameSDK.submitExtendData("crewcardS", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, data.infoId, 0, data.currentLv, data.sailorInfo.tinyTypeId, 0);
					}
				}
			}
		}

		TipManager.GetInstance().ShowCatchCapOrSailor(rewardData);
	}
}
