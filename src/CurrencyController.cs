/*
 * Connects the player's currency amounts to the rest of the game as an IHandler. Init must run
 * first because it stores the Player that the amount getters and setters dereference; it also sets
 * the flag IsEnd reports and, outside demo mode, sends the first recovery request. The reply
 * handler arms a timer whose finish sends the request again, so the exchange repeats as replies
 * arrive. Affordability checks read amounts through GetCurrencyAmount and, when short, pass the
 * shortfall to TipManager or a shop request instead of deducting anything. Diamond prices come
 * from CurrencyPool rates and VIP data, and PlayerPrefs keys record per player which resource
 * currencies have been opened.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// @brief 游戏中的各种货币
/// </summary>
public class CurrencyController : IHandler
{
	/// <summary>
	/// Set only by Init; every amount lookup and setter dereferences it, so calling them before
	/// Init throws.
	/// </summary>
	private Player player;

    /// <summary>
    /// 指示 该 CurrencyController 是否进行了数据初始化
    /// </summary>
    private bool isInitFinish = false;

    /// <summary>
    /// 恢复敌人的时间
    /// </summary>
    public MyTime enemyRecoveryTime;

	/// <summary>
	/// 获得玩家 
	/// </summary>
	/// <returns>
	/// The main player associated with this character.
	/// </returns>
	public Player Player {
		get { return player; }
    }
    /// <summary>
    /// 得到当前的货币对应的数量
    /// </summary>
    /// <returns></returns>
    public int GetCurrencyAmount(Currency.CURRENCY_TYPE currencyType)
    {
        // Each kind maps to one Player field; UNION_OIL has no case and, like any value outside
        // the enum, yields -1, which any positive requirement counts as a shortfall.
        switch (currencyType)
        {
            case Currency.CURRENCY_TYPE.SailorSoul:
                return player.SailorSoul;
            case Currency.CURRENCY_TYPE.EXP:
                return player.exp;
            case Currency.CURRENCY_TYPE.GOLD:
                return player.gold;
            case Currency.CURRENCY_TYPE.COLORMETAL:
                return player.ColorMetal;
            case Currency.CURRENCY_TYPE.FRIENDPOINT:
                return player.FriendPoint;
            case Currency.CURRENCY_TYPE.DIAMOND:
                return player.Diamond;
            case Currency.CURRENCY_TYPE.OIL:
                return player.Oil;
            case Currency.CURRENCY_TYPE.PRECISIONPART:
                return player.PartsSpare;
            case Currency.CURRENCY_TYPE.STEEL:
                return player.Iron;
            case Currency.CURRENCY_TYPE.SCORE:
                return player.Score;
            case Currency.CURRENCY_TYPE.ENERGY:
                return player.Energy;
            case Currency.CURRENCY_TYPE.PRESTIGE:
                return player.prestige;
            case Currency.CURRENCY_TYPE.PVP_POINT:
                return player.pvpPoint;
            case Currency.CURRENCY_TYPE.GUILD_POINT:
                return player.guildPoint;
            case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                return player.captainPoint;
            case Currency.CURRENCY_TYPE.FEAT:
                // FEAT is read from the military-rank data once that data is loaded and from the
                // copy kept on Player before then; the cast throws if the MILITARY_RANK handler is
                // of another type.
                MilitaryRankController militaryRankHandler = (MilitaryRankController)player.GetHandler(HandlerType.MILITARY_RANK);
                if (militaryRankHandler.militaryRankData != null)
                    return militaryRankHandler.militaryRankData.selfExploit;
                else
                    return player.Feat;
        }
        return -1;
    }

    /// <summary>
    /// 设置当前的货币对应的数量
    /// </summary>
    /// <param name="currencyType"></param>
    /// <param name="amount"></param>
    public void SetCurrencyAmount(Currency.CURRENCY_TYPE currencyType, int amount)
    {
        // Kinds without a case, UNION_OIL among them, are ignored.
        switch (currencyType)
        {
            case Currency.CURRENCY_TYPE.SailorSoul:
                player.SailorSoul = amount;
                break;
            case Currency.CURRENCY_TYPE.EXP:
                // The previous level and experience are recorded before exp is overwritten;
                // swapping the two lines would record the new value instead of the old one.
                player.SetLastLvAndExp(player.level, player.exp);
                player.exp = amount;
                break;
            case Currency.CURRENCY_TYPE.GOLD:
                player.gold = amount;
                break;
            case Currency.CURRENCY_TYPE.STEEL:
                player.Iron = amount;
                break;
            case Currency.CURRENCY_TYPE.COLORMETAL:
                player.ColorMetal = amount;
                break;
            case Currency.CURRENCY_TYPE.FRIENDPOINT:
                player.FriendPoint = amount;
                break;
            case Currency.CURRENCY_TYPE.DIAMOND:
                player.Diamond = amount;
                break;
            case Currency.CURRENCY_TYPE.OIL:
                player.Oil = amount;
                break;
            case Currency.CURRENCY_TYPE.PRECISIONPART:
                player.PartsSpare = amount;
                break;
            case Currency.CURRENCY_TYPE.SCORE:
                player.Score = amount;
                break;
            case Currency.CURRENCY_TYPE.ENERGY:
                player.Energy = amount;
                break;
            case Currency.CURRENCY_TYPE.PRESTIGE:
                player.prestige = amount;
                break;
            case Currency.CURRENCY_TYPE.PVP_POINT:
                player.pvpPoint = amount;
                break;
            case Currency.CURRENCY_TYPE.GUILD_POINT:
                player.guildPoint = amount;
                break;
            case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                player.captainPoint = amount;
                break;
            case Currency.CURRENCY_TYPE.FEAT:
                // Feat goes to the rank data when it exists, and always to the cached copy.
                MilitaryRankController militaryRankHandler = (MilitaryRankController)player.GetHandler(HandlerType.MILITARY_RANK);
                if (militaryRankHandler.militaryRankData != null)
                {
                    militaryRankHandler.militaryRankData.selfExploit = amount;
                }
                player.Feat = amount;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 得到当前的货币对应的上限
    /// </summary>
    /// <returns></returns>
    public int GetCurrencyMaxLimit(Currency.CURRENCY_TYPE currencyType)
    {
        // Only EXP has a cap, read from player.exp_max; every other kind, listed or not, returns
        // -1.
        switch (currencyType)
        {
            case Currency.CURRENCY_TYPE.SailorSoul:
                return (-1);
            case Currency.CURRENCY_TYPE.EXP:
                return player.exp_max;
            case Currency.CURRENCY_TYPE.GOLD:
                return (-1);
            case Currency.CURRENCY_TYPE.COLORMETAL:
                return (-1);
            case Currency.CURRENCY_TYPE.FRIENDPOINT:
                return (-1);
            case Currency.CURRENCY_TYPE.DIAMOND:
                return (-1);
            case Currency.CURRENCY_TYPE.OIL:
                return (-1);
            case Currency.CURRENCY_TYPE.PRECISIONPART:
                return (-1);
            case Currency.CURRENCY_TYPE.STEEL:
                return (-1);
            case Currency.CURRENCY_TYPE.PVP_POINT:
                return (-1);
            case Currency.CURRENCY_TYPE.GUILD_POINT:
                return (-1);
            case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                return (-1);
        }
        return (-1);
    }

    #region 消费类型的服务器交互的动作量数据处理


    #region 领取竞技场的敌人 CoolDownDecrease

    /// <summary>
    /// 发送恢复精力的请求
    /// </summary>
    public void ApplyRecoverJingLi()
    {
        // The request goes out through CodeAction; OnApplyRecoverJingLi also uses this method as
        // its timer callback, so each finished countdown sends a new request.
        CodeAction.GetInstance().ApplyRecoverJingLi();
    }

    /// <summary>
    /// 响应服务器发来的恢复时间
    /// </summary>
    /// <param name="lastRecoverTime">剩余恢复时间</param>
    /// <returns>解析命令是否成功</returns>
    public bool OnApplyRecoverJingLi(int lastRecoverTime)
    {
        // The first reply creates the countdown through TimeManager and hooks its finish to
        // ApplyRecoverJingLi; later replies only reset currentTime on that same timer, so one
        // timer exists however many replies arrive.
        if (enemyRecoveryTime == null)
        {
            enemyRecoveryTime = TimeManager.GetInstance().AddTime(lastRecoverTime);
            enemyRecoveryTime.onFinish = ApplyRecoverJingLi;
        }
        else
        {
            enemyRecoveryTime.currentTime = lastRecoverTime;
        }

        // Always reports success; the value is not checked.
        return true;
    }

    #endregion

    #endregion


    /// <summary>
    /// 获得角色属性表
    /// </summary>
    /// <returns></returns>
    // IHandler
    public FightPropertyTable GetFightPropertyTable()
    {
        // This handler contributes no fight properties, so callers get null.
        return null;
    }
	
	/// <summary>
	/// 获取处理器类型
	/// </summary>
	/// <returns></returns>
	// IHandler
	public HandlerType GetHandlerType()
    {
		return HandlerType.CURRENCY;
	}

	/// <summary>
	/// 初始化数据
	/// </summary>
    /// <param name="oPlayer">初始化数据时传入的参数：Player</param>
	// IHandler
	public void Init(Player oPlayer)
    {
        this.player = oPlayer;

        // IsEnd reports true from here on, without waiting for the recovery reply.
        isInitFinish = true;

        // In demo mode no request is sent, so no recovery timer is ever created.
        if (!GameManager.GetInstance().IsDemo)
        {
            ApplyRecoverJingLi();
        }
	}

	// IHandler
	public bool IsEnd() {
        return isInitFinish;
	}

    /// <summary>
    /// 得到一种物质所需要钻石花费。
    /// </summary>
    /// <param name="currencyType"></param>
    /// <param name="needResourceNum"></param>
    /// <returns></returns>
    public int GetCoveredDiamond(byte currencyType, int needResourceNum)
    {
        float needDiamond = 0;
        
        CurrencyRateInfo info = null;

        // Rates are looked up by the currency's byte value.
        info = CurrencyPool.GetCurrencyRateInfo(currencyType);

        if ( info == null )
        {
            // A missing rate is logged and priced at 0 diamonds.
            Debug.LogError("RateInfo is null !!!");
            return Mathf.CeilToInt(needDiamond);
        }

        // Diamonds equal the resource amount divided by the rate, rounded up: 250 of a currency at
        // rate 100 gives 2.5, so 3 diamonds.
        needDiamond = (needResourceNum * 1.0f) / info.rate;

        return Mathf.CeilToInt(needDiamond);
    }

    /// <summary>
    /// 物品集转钻石
    /// </summary>
    /// <param name="needMedalNum"></param>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public bool UseItemCoveredDiamond(int needMedalNum, int itemId, GameObject callBackObj, string callBackFunctionName)
    {
        bool canUse = false;

        // Only the backpack count is read; this method removes nothing.
        BackpackData bpData = backpackController.GetData(itemId);

        if (bpData != null)
        {
            // Enough items means true with no tip; otherwise the shortfall is priced at 20
            // diamonds per item, so needing 5 with 2 held gives 3 × 20 = 60.
            if (bpData.num >= needMedalNum)
            {
                canUse = true;
            }
            else
            {
                canUse = false;
                // 物品集数量
                int medalNum = needMedalNum - bpData.num;
                // 物品集对钻石数量
                int diamondNum = medalNum * 20;
                TipManager.GetInstance().ShowItemToDiamondTip(itemId, diamondNum, callBackObj, callBackFunctionName);
            }
        }
        else
        {
            // With no backpack entry the whole requirement is priced, so needing 5 gives 100
            // diamonds.
            canUse = false;
            // 物品集数量
            int medalNum = needMedalNum;
            // 物品集对钻石数量
            int diamondNum = medalNum * 20;
            TipManager.GetInstance().ShowItemToDiamondTip(itemId, diamondNum, callBackObj, callBackFunctionName);
        }

        return canUse;
    }

    /// <summary>
    /// 得到一堆金钱换算成钻石数。
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public int GetCoveredDiamondByMulti(List<Currency> list)
    {
        int sumDiamond = 0;

        // Each entry is rounded up on its own before summing, so two entries worth 0.5 diamonds
        // each cost 2, not 1; an empty list costs 0.
        foreach (Currency currency in list) {
            sumDiamond += GetCoveredDiamond((byte)currency.type, currency.restAmount);
        }
        return sumDiamond;
    }

    /// <summary>
    /// 使用金钱; 返回是否有足够的钱; 
    /// </summary>
    /// <param name="list"></param>
    /// <param name="tBackObj"></param>
    /// <param name="tBackFunctionName"></param>
    /// <returns></returns>
    public bool UseAllCurrency( List<Currency> list, GameObject tBackObj, string tBackFunctionName) {
        bool canUse = true;
        List<Currency> lackList = new List<Currency>();
        // Every entry is checked, not just the first short one, so the tip gets all shortfalls at
        // once and nothing is deducted: 100 gold held against 150 asked adds GOLD 50 to the
        // lacking list.
        foreach ( Currency currency in list ) {
            if ( GetCurrencyAmount( currency.type ) < currency.restAmount ) {
                canUse = false;
                Currency lackcurrency = new Currency();
                lackcurrency.type = currency.type;
                lackcurrency.restAmount = currency.restAmount - GetCurrencyAmount( currency.type );
                lackList.Add(lackcurrency);
            }
        }
        // One tip covers every lacking currency; an empty input list returns true with no tip.
        if ( !canUse ) {
            TipManager.GetInstance().ShowCurrencyToDimTip(lackList, tBackObj, tBackFunctionName);
        }

        return canUse;
    }

    /// <summary>
    /// 返回是否有足够的钱; 
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public bool IsHaveCurrency(List<Currency> list)
    {
        bool isHave = true;
        // Same test as UseAllCurrency without any tip; an empty list counts as affordable.
        foreach (Currency currency in list)
        {
            if (GetCurrencyAmount(currency.type) < currency.restAmount)
            {
                isHave = false;
            }
        }

        return isHave;
    }

    /// <summary>
    /// 使用金钱; 返回是否有足够的钱; 
    /// </summary>
    /// <param name="currencyType"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool UseCurrency(Currency.CURRENCY_TYPE currencyType, int num, GameObject tBackObj = null, string tBackFunctionName = null)
    {
        bool canUse = false;

        // Only the amount is checked; nothing is deducted, and the switch below only picks which
        // prompt to show when short.
        if (GetCurrencyAmount(currencyType) < num )
            canUse = false;
        else
            canUse = true;

        switch (currencyType)
        {
            // EXP and FRIENDPOINT share one fixed tip; SCORE, PRESTIGE, PVP_POINT, FEAT and
            // UNION_OIL fall to the default and return false with no prompt when short.
            case Currency.CURRENCY_TYPE.EXP:
            case Currency.CURRENCY_TYPE.FRIENDPOINT:
                if (canUse == false)
                    TipManager.GetInstance().ShowTip(50026, null, null, null, null);
                break;
            case Currency.CURRENCY_TYPE.ENERGY:
                // Short of energy, the buy-energy request is sent.
                if (canUse == false)
                    ShopAction.GetInstance().ApplyGemForEnergy();
                break;
            case Currency.CURRENCY_TYPE.DIAMOND:
                if (canUse == false)
                    TipManager.GetInstance().ShowRechargeTip();
                break;
            // Resource kinds offer a diamond conversion for just the missing amount, passing the
            // callback object and function name through: 300 needed with 120 held lists 180.
            case Currency.CURRENCY_TYPE.GOLD:
            case Currency.CURRENCY_TYPE.STEEL:
            case Currency.CURRENCY_TYPE.OIL:
            case Currency.CURRENCY_TYPE.COLORMETAL:
            case Currency.CURRENCY_TYPE.PRECISIONPART:
            case Currency.CURRENCY_TYPE.SailorSoul:
                if (canUse == false)
                {
                    List<Currency> toDiaList = new List<Currency>();
                    Currency lackCurrency = new Currency();
                    lackCurrency.type = currencyType;
                    lackCurrency.restAmount = num - GetCurrencyAmount(currencyType);
                    toDiaList.Add(lackCurrency);
                    TipManager.GetInstance().ShowCurrencyToDimTip(toDiaList, tBackObj, tBackFunctionName);
                }
                break;
            case Currency.CURRENCY_TYPE.GUILD_POINT:
                if (canUse == false)
                    TipManager.GetInstance().ShowTip(50021, null, null, null, null);
                break;
            case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                if (canUse == false)
                    TipManager.GetInstance().ShowTip(50022, null, null, null, null);
                break;
            default:
                break;
        }

        return canUse;
    }

    /// <summary>
    /// 没有该货币类型的显示信息
    /// </summary>
    /// <param name="currencyType"></param>
    public void NoCurrency(Currency.CURRENCY_TYPE currencyType)
    {
        // Display is left entirely to TipManager.
        TipManager.GetInstance().ShowCurrencyTip(currencyType);
    }

    /// <summary>
    /// 加速需要消耗的钻石数 
    /// </summary>
    /// <param name="time">需要加速的时间</param>
    /// <returns></returns>
    public int CostNeedOrgDiamond(float time)
    {
        int freeTime;

        // VIP data comes from the GameManager's player, not the one stored by Init; with no VIP
        // entry the free time defaults to 600.
        VipInfo vipInfo = VipPool.GetVipInfoByLevel(GameManager.GetInstance().GetPlayer().vipLevel);

        if (vipInfo != null)
        {
            freeTime = vipInfo.freeTime;
        }
        else
        {
            freeTime = 600;
        }

        int needdiamond = 0;

        // At or under the free time the speed-up is free; above it the whole time is billed, not
        // only the part past the free time.
        if (time <= freeTime)
            return 0;
        // Each started minute costs one diamond: 330 gives 5.5 + 1, truncated to 6, and exactly
        // 360 also gives 6.
        if (time % 60 != 0)//除够后不足1分钟的按1分钟算
        {
            needdiamond = (int)(time / 60 + 1);
        }
        else
        {
            needdiamond = (int)(time / 60);
        }

        return needdiamond;
    }

    /// <summary>
    /// 加速需要消耗的钻石数目 
    /// </summary>
    /// <param name="time">需要加速的时间</param>
    /// <returns></returns>
    public int CostNeedDiamond(float time)
    {
        // The per-minute count is scaled by the VIP's miaoCd as a percentage and truncated, so 6
        // at 50 gives 3; with no VIP entry the count is returned unchanged.
        int needDiamond = CostNeedOrgDiamond(time);
        VipInfo vipInfo = VipPool.GetVipInfoByLevel(GameManager.GetInstance().GetPlayer().vipLevel);
        if (vipInfo != null)
        {
            needDiamond = (int)(needDiamond*vipInfo.miaoCd*1f/100);
        }
        return needDiamond;
    }

    /// <summary>
    /// 没有金币（提示信息，暂时没有）
    /// </summary>
    public void NoGold()
    {

    }

    /// <summary>
    /// 没有银币（提示信息，暂时没有）
    /// </summary>
    public void NoSilver()
    {
    }

    /// <summary>
    /// 没有精力（提示信息，暂时没有）
    /// </summary>
    public void NoJingLi()
    {

    }

    /// <summary>
    /// 没有荣誉（提示信息，暂时没有）
    /// </summary>
    public void NoHonour()
    {

    }

    /// <summary>
    /// 设置货币界面是否开启
    /// </summary>
    /// <param name="type"></param>
    public void OpenCurrency(Currency.CURRENCY_TYPE type)
    {
        switch (type)
        {
            case Currency.CURRENCY_TYPE.PRECISIONPART:
                // The key joins the player id with a per-currency suffix, so the flag is per
                // account on this device; it is written once and never cleared here, and kinds
                // other than these three are ignored.
                if (!PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id.ToString() + "GetCurrency_Part"))
                {
                    PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id.ToString() + "GetCurrency_Part", 1);
                }
                break;
            case Currency.CURRENCY_TYPE.COLORMETAL:
                if (!PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id.ToString() + "GetCurrency_Color"))
                {
                    PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id.ToString() + "GetCurrency_Color", 1);
                }
                break;
            case Currency.CURRENCY_TYPE.OIL:
                if (!PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id.ToString() + "GetCurrency_Oil"))
                {
                    PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id.ToString() + "GetCurrency_Oil", 1);
                }
                break;
        }
    }

    /// <summary>
    /// 刷数据时，检查 某种货币的关闭状况; true表示开启，false表示关闭
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool CheckOpenCurrency(Currency.CURRENCY_TYPE type)
    {
        switch (type)
        {
            // A stored key means open; without one the answer comes from the state of a fixed
            // building, open unless it is CLOSED. Kinds other than these three are always open.
            case Currency.CURRENCY_TYPE.PRECISIONPART:
                if (!PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id.ToString() + "GetCurrency_Part"))
                {
                    Construction construction = buildingController.GetBuilding(14);
                    if (construction.GetBuildingState() != BuildingState.CLOSED)
                        return true;
                    else
                        return false;
                }else
                    return true;
            case Currency.CURRENCY_TYPE.COLORMETAL:
                if (!PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id.ToString() + "GetCurrency_Color"))
                {
                    Construction construction = buildingController.GetBuilding(13);
                    if (construction.GetBuildingState() != BuildingState.CLOSED)
                        return true;
                    else
                        return false;
                }else
                    return true;
            case Currency.CURRENCY_TYPE.OIL:
                if (!PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id.ToString() + "GetCurrency_Oil"))
                {
                    Construction construction = buildingController.GetBuilding(12);
                    if (construction.GetBuildingState() != BuildingState.CLOSED)
                        return true;
                    else
                        return false;
                }else
                    return true;
            default:
                return true;
        }
    }

    /// <summary>
    /// 将两个资源list合并成一个list.
    /// </summary>
    /// <param name="list1"></param>
    /// <param name="list2"></param>
    /// <returns></returns>
    public List<Currency> Merge( List<Currency> list1, List<Currency> list2 ) {
        List<Currency> list =  new List<Currency>();

        // The result holds new Currency objects, so neither input list is changed; list1's order
        // comes first, each entry gaining the amounts of every matching list2 entry.
        for ( int index = 0; index < list1.Count; ++index ) {
            Currency temp = new Currency();
            temp.type = list1[index].type;
            temp.restAmount = list1[index].restAmount;
            list.Add( temp );
            for ( int index2 = 0; index2 < list2.Count; ++index2 ) {
                if ( temp.type == list2[index2].type ) {
                    temp.restAmount += list2[index2].restAmount;
                }
            }
        }

        // list2 kinds not yet in the result are appended in order: [GOLD 100, OIL 5] with [GOLD
        // 20, STEEL 3] gives [GOLD 120, OIL 5, STEEL 3]. A kind repeated in list1 keeps separate
        // entries, each gaining the full list2 amount.
        for ( int index = 0; index < list2.Count; ++index ) {
            bool isFind = false;
            for ( int index2 = 0; index2 < list.Count; ++index2 ) {
                if ( list[index2].type == list2[index].type ) {
                    isFind = true;
                }
            }
            if ( isFind == false ) {
                Currency temp = new Currency();
                temp.type = list2[index].type;
                temp.restAmount = list2[index].restAmount;
                list.Add( temp );
            }           
        }

        return list;
    }

    /// <summary>
    /// Fetched from the GameManager's player on each access; the as cast gives null if the
    /// registered handler is of another type.
    /// </summary>
    private ConstructionController buildingController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController; }
    }

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }
}
