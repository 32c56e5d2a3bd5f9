/*
 * Drives the recharge and VIP window. Show asks the controllers for recharge offers, VIP gift data
 * and payment server details, and Refresh rebuilds both views from what the controllers hold. The
 * window toggles between a recharge list and a VIP browser whose level, curVipLevel, is stepped by
 * PreVip and NextVip independently of the player's real level. That browsed level drives the
 * reward, price and privilege display and the gift purchase. Further handlers open a provider
 * chooser for external payment and a local recharge panel, whose list is picked by the
 * controller's currPanel value set just before it refreshes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 支付面板
/// </summary>
public class ChongZhiPanel : BasePanel
{

    #region 公共成员
    /// <summary>
    /// 渠道选择界面
    /// </summary>
    public GameObject ProviderObj;
    #endregion

    #region vip界面成员
    /// <summary>
    /// vip等级Label
    /// </summary>
    public UILabel vipLabel;

    /// <summary>
    /// 下级vip等级Label
    /// </summary>
    public UILabel nextVipLabel;
    public UILabel vipTitleLabel;

    /// <summary>
    /// 下次VIP需要预存label
    /// </summary>
    public UILabel nextVipNeedCurrencyLabel;

    /// <summary>
    /// 充值列表Grid
    /// </summary>
    public UIGrid chongZhiGrid;

    /// <summary>
    /// vip礼包奖励列表
    /// </summary>
    public UIGrid rewardDataGrid;

    /// <summary>
    /// 下级VIP对象
    /// </summary>
    public GameObject NextObj;

    /// <summary>
    /// 满级
    /// </summary>
    public GameObject MaxObj;
    #endregion

    #region 充值界面成员
    /// <summary>
    /// 充值panel
    /// </summary>
    public GameObject ChongZhiObj;

    /// <summary>
    /// vip panel
    /// </summary>
    public GameObject VIPObj;
    public UILabel VipTitleLabel;
    public UILabel sumDimLabel;
    public UILabel teQuanLabel;
    /// <summary>
    /// Level shown in the VIP browser; it starts at the player's VIP level, with 0 raised to 1 in
    /// Init.
    /// </summary>
    private int curVipLevel;
    public GameObject preBtn;
    public GameObject nextBtn;
    public UILabel preVipLabel2;
    public UILabel nextVipLavel2;
    public GameObject buyVipGiftBtn;
    public GameObject disVipGiftBtn;
    public GameObject boughtObj;
    public GameObject buyGiftTipObj;
    public UILabel labBuyTip;
    public UILabel labGiftPrice;
    public UILabel labCurVip;

    /// <summary>
    /// 渠道选择Grid
    /// </summary>
    public UIGrid ProviderGrid;

    /// <summary>
    /// 支付宝渠道Obj
    /// </summary>
    public GameObject AliPayObj;

    /// <summary>
    /// PayPalObj渠道Obj
    /// </summary>
    public GameObject PayPalObj;
    public UILabel label_QQ;
    public GameObject VipQQ;

    #region 本地充值
    /// <summary>
    /// 本地充值主UI
    /// </summary>
    public GameObject localPanel;
    public GameObject localObj1;
    public GameObject localObj2;
    public GameObject localObj3;
    #endregion
    #endregion

    /// <summary>
    /// 充值列表
    /// </summary>
    private UIItemListPool chongZhiItemPool = new UIItemListPool();

    /// <summary>
    /// 奖励列表
    /// </summary>
    private UIItemListPool rewardDataItemPool = new UIItemListPool();

    /// <summary>
    /// 玩家数据
    /// </summary>
    private Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }

    public override IEnumerator Init()
    {
        // The panel always opens on the recharge view, with the provider chooser and the VIP view
        // hidden.
        NGUITools.SetActive(this.ProviderObj, false);
        NGUITools.SetActive(this.ChongZhiObj, true);
        NGUITools.SetActive(this.VIPObj, false);
        // Pools are bound to their prefab and grid before base.Init runs, so later Refresh calls
        // can request entries from them.
        this.chongZhiItemPool.Init(Config.ChongZhiItem, 6, this.chongZhiGrid.gameObject);
        this.rewardDataItemPool.Init(Config.RewardItem, 3, this.rewardDataGrid.gameObject);
        yield return PanelManager.GetInstance().StartCoroutine(base.Init());

        // Player level 0 maps to 1, so the browser never opens below the first VIP level.
        this.curVipLevel = GameManager.GetInstance().GetPlayer().vipLevel;
        if (this.curVipLevel == 0)
        {
            this.curVipLevel = 1;
        }
    }

    /// <summary>
    /// The requests are sent and the coroutine ends at once; it does not wait for their data to
    /// arrive.
    /// </summary>
    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);//不显示头衔

        //申请充值数据
        chongZhiController.ApplyChongZhiData();

        //申请Vip礼包
        vipController.ApplyVipGiftData();

        FundAction.GetInstance().ApplyYueKa(6);

        // The VIP contact block shows only in the China area at VIP level 10 or above; every other
        // case hides it.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.China)
        {
            if (this.player.vipLevel >= 10)
            {
                this.VipQQ.SetActive(true);
                label_QQ.text = "100000001";
            }
            else
            {
                this.VipQQ.SetActive(false);
            }
        }
        else
        {
            this.VipQQ.SetActive(false);
        }

        // The payment address is requested for the UC, 360 and Oppo channels, and for any other
        // non-App Store channel only in the Russian area.
        if (AccountControl.Channel == ChannelType.Android_UC)
        {
            chongZhiController.ApplyPayIpAndPort();
        }
        else if (AccountControl.Channel == ChannelType.Android_360)
        {
            chongZhiController.ApplyPayIpAndPort();
        }
        else if (AccountControl.Channel == ChannelType.Android_Oppo)
        {
            chongZhiController.ApplyPayIpAndPort();
        }
        else if (AccountControl.Channel != ChannelType.App_Store)
        {
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
            {
                chongZhiController.ApplyPayIpAndPort();
            }
        }
        //刷新订单缓冲
        OrderCache.GetInstance().LoadOrderList((int)GameManager.GetInstance().GetPlayer().id);
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        FunctionShieldState localChongZhiShieldState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.LocalRecharge);
        // All three local recharge entries appear together, only at player level 8 or more with
        // the local recharge function open.
        if (player.level >= 8 && localChongZhiShieldState == FunctionShieldState.Open)
        {
            localObj1.SetActive(true);
            localObj2.SetActive(true);
            localObj3.SetActive(true);
        }
        else
        {
            localObj1.SetActive(false);
            localObj2.SetActive(false);
            localObj3.SetActive(false);
        }

        //当前vip等级
        this.vipLabel.text = GameManager.GetInstance().GetPlayer().vipLevel.ToString();
        //充值条目刷新
        var list = this.chongZhiItemPool.Refresh(
                        this.chongZhiController.GetChongZhiInfoList().Count);
        for (var i = 0; i < this.chongZhiController.GetChongZhiInfoList().Count; i++)
        {
            var item = list[i].GetComponent<ChongZhiItem>();
            item.SetItem(this.chongZhiController.GetChongZhiInfoList()[i]);
        }
        this.chongZhiGrid.Reposition();

        //下级vip等级
        var nextVipInfo = VipPool.GetVipInfoByLevel(
            GameManager.GetInstance().GetPlayer().vipLevel + 1);
        // No info for the next level means the player is at the top level, so the max marker
        // replaces the next-level block. The remaining amount is needMoney minus vipExp, so 500
        // minus 320 shows 180.
        if (nextVipInfo != null)
        {
            NGUITools.SetActive(this.NextObj, true);
            NGUITools.SetActive(this.MaxObj, false);
            this.nextVipLabel.text = nextVipInfo.level.ToString();
            this.nextVipNeedCurrencyLabel.text = (nextVipInfo.needMoney - GameManager.GetInstance().GetPlayer().vipExp).ToString();
        }
        else
        {
            NGUITools.SetActive(this.NextObj, false);
            NGUITools.SetActive(this.MaxObj, true);
        }

        //vip奖励条目刷新
        VipData data = this.vipController.GetVipDataByVipLv((byte)curVipLevel);
        if (data != null)
        {
            var rewardDataItemObjs = this.rewardDataItemPool.Refresh(
                            data.GetRewardDataList().Count);
            for (var i = 0; i < data.GetRewardDataList().Count; i++)
            {
                var item = rewardDataItemObjs[i].GetComponent<RewardItem>();
                item.SetItemValue(data.GetRewardDataList()[i]);
            }

            // Bought takes priority over purchasable: a bought gift shows only the bought marker,
            // a purchasable one shows the buy button, and otherwise the disabled button shows.
            if (data.IsBought)
            {
                this.boughtObj.SetActive(true);
                this.buyVipGiftBtn.gameObject.SetActive(false);
                this.disVipGiftBtn.gameObject.SetActive(false);
            }
            else if (data.IsCanBuyGift)
            {
                this.boughtObj.SetActive(false);
                this.buyVipGiftBtn.SetActive(true);
                this.disVipGiftBtn.gameObject.SetActive(false);
            }
            else
            {
                this.boughtObj.SetActive(false);
                this.buyVipGiftBtn.gameObject.SetActive(false);
                this.disVipGiftBtn.gameObject.SetActive(true);
            }

            labBuyTip.text = Config.ConfigString[2055].Replace("{VIP}", "VIP" + data.vipLv);
            labGiftPrice.text = data.giftPrice.ToString();
        }

        this.rewardDataGrid.Reposition();

        this.VipTitleLabel.text = "VIP" + this.curVipLevel.ToString();
        labCurVip.text = "VIP" + this.curVipLevel.ToString();

        // Total diamonds for the browsed level fill {a}, and the privilege text is left blank when
        // the level has no info.
        this.sumDimLabel.text = Config.ConfigString[1534].Replace("{a}", VipPool.GetSumDimToVip(this.curVipLevel).ToString());
        var vipInfo = VipPool.GetVipInfoByLevel(this.curVipLevel);
        if (vipInfo != null)
        {
            this.teQuanLabel.text = this.GetTeQuanInfo(vipInfo);
        }
        else
        {
            this.teQuanLabel.text = string.Empty;
        }



        //上一级
        if (curVipLevel > 1)
        {
            // The previous button shows only above level 1, and the next button only below the
            // maximum level reported by VipPool.
            NGUITools.SetActive(this.preBtn, true);
            this.preVipLabel2.text = "VIP" + (curVipLevel - 1);
        }
        else
        {
            NGUITools.SetActive(this.preBtn, false);
        }
        //vip最大等级
        var maxVipLevel = VipPool.GetMaxVipLevel();
        //下一级
        if (curVipLevel < maxVipLevel)
        {
            NGUITools.SetActive(this.nextBtn, true);
            this.nextVipLavel2.text = "VIP" + (curVipLevel + 1);
        }
        else
        {
            NGUITools.SetActive(this.nextBtn, false);
        }
    }

    /// <summary>
    /// 显示购买Vip礼包确认tip
    /// </summary>
    public void OnShowBuyGiftTip()
    {
        this.buyGiftTipObj.SetActive(true);
    }

    /// <summary>
    /// 不购买Vip礼包
    /// </summary>
    public void OnCloseBuyGiftTip()
    {
        this.buyGiftTipObj.SetActive(false);
    }

    /// <summary>
    /// 购买Vip礼包
    /// </summary>
    public void OnBuyVipGift()
    {
        this.buyGiftTipObj.SetActive(false);
        // Requests the gift for the browsed level, which is not necessarily the player's own, cast
        // to byte.
        vipController.ApplyBuyVipGift((byte)this.curVipLevel);
    }


    #region 跳转第三方支付
    public void ToAliPay()
    {
        // Each provider button hides the chooser before handing off to the provider.
        NGUITools.SetActive(ProviderObj, false);
        OpenXLiveController.GetInstance().ToAliPayProvider();
    }

    public void ToPayPal()
    {
        NGUITools.SetActive(ProviderObj, false);
        OpenXLiveController.GetInstance().ToPayPalProvider();
    }
    #endregion

    #region 打开与关闭渠道选择界面
    public void ShowProvider(List<string> idList)
    {
        NGUITools.SetActive(ProviderObj, true);
        if (idList.Count > 1)
        {
            // When the first two ids are Alipay and PayPal in either order, the object for the
            // first id gets the name starting with 1 and the other the name starting with 2. Their
            // names therefore follow idList before the grid repositions; any other list leaves the
            // names unchanged.
            if (idList[0].Equals("Alipay") && idList[1].Equals("PayPal"))
            {
                AliPayObj.name = "1AliPayOb";
                PayPalObj.name = "2AliPayOb";
            }
            else if (idList[1].Equals("Alipay") && idList[0].Equals("PayPal"))
            {
                AliPayObj.name = "2AliPayOb";
                PayPalObj.name = "1AliPayOb";
            }
        }

        ProviderGrid.Reposition();
    }

    public void CloseProvider()
    {
        NGUITools.SetActive(ProviderObj, false);
    }
    #endregion

    /// <summary>
    /// 返回上一级窗口
    /// </summary>
    public override void ReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    /// <summary>
    /// 显示VIP界面
    /// </summary>
    public void ShowVipPanel()
    {
        // Switching views toggles the two objects and rebuilds both through Refresh.
        NGUITools.SetActive(this.ChongZhiObj, false);
        NGUITools.SetActive(this.VIPObj, true);
        this.Refresh();
    }

    /// <summary>
    /// 显示充值界面
    /// </summary>
    public void ShowChongZhiPanel()
    {
        // In the Russian area with recharge switched off, a tip shows and the current view stays
        // as it is.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            if (!RussConfig.OpenRecharge)
            {
                TipManager.GetInstance().ShowTip(19);
                return;
            }
        }

        NGUITools.SetActive(this.ChongZhiObj, true);
        NGUITools.SetActive(this.VIPObj, false);
        this.Refresh();

    }

    /// <summary>
    /// 上级VIP
    /// </summary>
    public void PreVip()
    {
        // PreVip steps down while the level is above zero, and NextVip steps up while below
        // VipPool's maximum. Each step rebuilds the whole panel through Refresh.
        if (curVipLevel > 0)
        {
            this.curVipLevel--;
            this.Refresh();
        }
    }

    /// <summary>
    /// 下级VIP
    /// </summary>
    public void NextVip()
    {
        var maxVipLevel = VipPool.GetMaxVipLevel();
        if (curVipLevel < maxVipLevel)
        {
            this.curVipLevel++;
            this.Refresh();
        }
    }

    #region 控制器
    /// <summary>
    /// 充值控制器
    /// </summary>
    public ChongZhiController chongZhiController
    {
        // Both controllers are looked up on the player each time they are read. The VIP one uses
        // as, so a handler of another type gives null.
        get { return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi); }
    }

    /// <summary>
    /// vip控制器
    /// </summary>
    private VipController vipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.VIP) as VipController; }
    }
    #endregion

    /// <summary>
    /// 获取指定Vip的特权信息
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public string GetTeQuanInfo(VipInfo info)
    {
        // Swaps {A} and {B} for NGUI colour tags (green on and colour end) and turns literal
        // backslash-n pairs into line breaks, so {A}10{B} becomes [00FF00]10[-].
        var description = info.description;
        description = description.Replace("{A}", "[00FF00]");
        description = description.Replace("{B}", "[-]");
        description = description.Replace(@"\n", "\n");
        return description;
    }

    public void openATMPanel()
    {
        // currPanel must be set before Refresh because the local panel's Refresh picks its list
        // from it. Activating the object first also lets its Awake set up its pool. The ATM,
        // Telkomsel and StarOne openers differ only in the value 1, 2 or 3.
        chongZhiController.currPanel = 1;
        localPanel.SetActive(true);
        localPanel.GetComponent<NewChongZhiPanel>().Refresh();
    }
    public void openTelkPanel()
    {
        chongZhiController.currPanel = 2;
        localPanel.SetActive(true);
        localPanel.GetComponent<NewChongZhiPanel>().Refresh();
    }
    public void openStarPanel()
    {
        chongZhiController.currPanel = 3;
        localPanel.SetActive(true);
        localPanel.GetComponent<NewChongZhiPanel>().Refresh();
    }
}
