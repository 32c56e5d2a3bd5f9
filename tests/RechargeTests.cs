/*
 * Covers the recharge panel across store channels: which items and VIP pages it shows, and how a
 * purchase goes from an item through a recorded call into the channel's Java SDK and back. Open
 * sets the channel and enters the game, Reopen shows the panel again and waits for the expected
 * item count, and Buy waits for one more call to the store method and then a frame. Diamonds
 * arrive only when the test device reports the payment as paid and the server verifies the order.
 * A paid order whose verification fails is kept under an order_ key and sent again when the panel
 * next opens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The recharge panel, its items and VIP pages, and buying through each channel's store.</summary>
public class RechargeTests : GameTest
{
    /// <summary>
    /// NotPaidTip is the tip several channels show when the store reports no payment; InAppSdk is
    /// the Java class the Pay calls go to.
    /// </summary>
    const string NotPaidTip = "The payment was not completed.", InAppSdk = "cn.gamesdk.unity3d.InAppSdk";

    static Player Me { get { return GameManager.GetInstance().GetPlayer(); } }

    /// <summary>
    /// The recharge controller holds the order id, pay URL and current local panel that the tests
    /// read.
    /// </summary>
    static ChongZhiController Controller { get { return (ChongZhiController)Me.GetHandler(HandlerType.ChongZhi); } }

    ChongZhiPanel Open(ChannelType channel, int items)
    {
        AccountControl.Channel = channel;
        EnterGame("captain");
        return Reopen(items);
    }

    static ChongZhiPanel Reopen(int items)
    {
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel);
        // The panel can exist before its grid is filled, so the wait also requires the exact item
        // count.
        Until(() => Panel<ChongZhiPanel>(Config.ChongZhiPanel) != null && Items(Panel<ChongZhiPanel>(Config.ChongZhiPanel)).Length == items);
        return Panel<ChongZhiPanel>(Config.ChongZhiPanel);
    }

    static ChongZhiItem[] Items(ChongZhiPanel panel)
    {
        return panel.chongZhiGrid.GetComponentsInChildren<ChongZhiItem>();
    }

    static ChongZhiItem Item(ChongZhiPanel panel, int rechargeType)
    {
        // Single throws unless exactly one shown item has the type, which also checks that the
        // channel lists each type once.
        return Items(panel).Single(i => i.chongZhiInfo.rechargeType == rechargeType);
    }

    static string[] Texts(ChongZhiItem i)
    {
        // Money, diamonds, extra text, tag text or - when the tag is hidden, and icon texture
        // name, in that order.
        return new[] { i.moneyLabel.text, i.dimLabel.text, i.extraDimLabel.text, i.tagObj.activeSelf ? i.tag.text : "-", i.icon.icon.mainTexture.name };
    }

    /// <summary>Buys the item; returns when the store's answer has been handled.</summary>
    static void Buy(ChongZhiItem item, string javaClass, string method)
    {
        // Counting the calls first lets the wait notice this purchase's call even after an earlier
        // Buy in the same test.
        int before = AndroidJavaObject.CallsTo(javaClass).Count(c => c.method == method);
        TipManager.GetInstance().tipLabel.text = string.Empty;
        item.ChongZhi();
        Until(() => AndroidJavaObject.CallsTo(javaClass).Count(c => c.method == method) > before);
        // One more frame lets the store's answer be handled before the caller asserts.
        Engine.Frame();
    }

    [Fact]
    public void OpenShowsTheChannelsShownItemsInOrderAndTheVipLevels()
    {
        ChongZhiPanel panel = Open(ChannelType.Android_Huawei, 3);

        Assert.Equal(new[] { "¥30", "Month card", "300 diamonds now and 100 a day", "-", "chongzuanshi7" }, Texts(Items(panel)[0]));
        Assert.Equal(new[] { "¥6", "60Diamond", "", "-", "chongzuanshi1" }, Texts(Items(panel)[1]));
        Assert.Equal(new[] { "¥30", "300Diamond", "+30 bonus, 1 a player", "Hot", "chongzuanshi2" }, Texts(Items(panel)[2]));
        // At VIP 0 the panel shows next level 1, needing 60.
        Assert.Equal(new[] { "0", "1", "60" }, new[] { panel.vipLabel.text, panel.nextVipLabel.text, panel.nextVipNeedCurrencyLabel.text });

        panel.ShowVipPanel();
        Assert.True(panel.VIPObj.activeSelf && !panel.ChongZhiObj.activeSelf);
        // The gift price arrives after the page opens, so it is waited for.
        Until(() => panel.labGiftPrice.text == "50");
        Assert.True(panel.disVipGiftBtn.activeSelf);
        Assert.Equal(new[] { "VIP1", "Recharge 60 diamonds in all for this level", "[00FF00]5 min[-] of each speed-up free\nVIP gift", "50", "Buy the VIP1 gift?" },
            new[] { panel.VipTitleLabel.text, panel.sumDimLabel.text, panel.teQuanLabel.text, panel.labGiftPrice.text, panel.labBuyTip.text });
        Assert.Equal("x5000", panel.rewardDataGrid.GetComponentsInChildren<RewardItem>().Single().label_num.text);
        // On the first page there is no previous button, and at VIP 0 the gift can be neither
        // bought nor marked bought.
        Assert.False(panel.preBtn.activeSelf || panel.buyVipGiftBtn.activeSelf || panel.boughtObj.activeSelf);
        Assert.Equal("VIP2", panel.nextVipLavel2.text);

        panel.NextVip();
        Assert.Equal(new[] { "VIP2", "Recharge 300 diamonds in all for this level", "VIP1" }, new[] { panel.VipTitleLabel.text, panel.sumDimLabel.text, panel.preVipLabel2.text });
        // From VIP2 two more NextVip calls still leave VIP3 with the next button hidden, so the
        // extra call past the last level changes nothing.
        panel.NextVip();
        panel.NextVip();
        Assert.Equal("VIP3", panel.labCurVip.text);
        Assert.False(panel.nextBtn.activeSelf);
        panel.PreVip();
        Assert.Equal("VIP2", panel.labCurVip.text);
        panel.ShowChongZhiPanel();
        Assert.True(panel.ChongZhiObj.activeSelf && !panel.VIPObj.activeSelf);
    }

    [Fact]
    public void DraviTraItemsShowTheBonusAloneAndTheWeeklyCard()
    {
        ChongZhiPanel panel = Open(ChannelType.Android_DraviTra, 2);

        Assert.Equal(new[] { "$2.99", "Weekly card", "300 diamonds now and 50 a day", "-", "chongzuanshi8" }, Texts(Items(panel)[0]));
        Assert.Equal(new[] { "$1.99", "130Diamond", "+13 bonus", "-", "chongzuanshi1" }, Texts(Items(panel)[1]));
    }

    [Theory]
    [InlineData(ChannelType.Android_Huawei, "com.aly.ltjd.huawei.HuaweiGameSDK", "pay", "{\"money\":600,\"productname\":\"60Diamond\",\"extern\":\"{order}\"}", NotPaidTip)]
    [InlineData(ChannelType.Android_Oppo, "com.game.u3d.nearme.OppoGameSdk", "pay", "600|60Diamond|0|{url}|雷霆舰队|captain|{id}|{order}", NotPaidTip)]
    [InlineData(ChannelType.Android_360, "cn.p360.gamesdk.unity3d.P360GameSdk", "pay", "600|60Diamond|0|{url}|雷霆舰队|captain|{id}|{order}", "Payment failed.")]
    [InlineData(ChannelType.Android_AnZhi, "com.briredor.ltjd.anzhi.AnZhiSDK", "pay", "{\"final_price\":\"6.00\",\"productDes\":\"60Diamond\",\"cpParam\":\"{order}\"}", "")]
    [InlineData(ChannelType.Android_Mzw, "com.aly.ltjd.mzw.MzwGameSdk", "pay", "{\"money\":6,\"productname\":\"60Diamond\",\"extern\":\"{order}\"}", "")]
    [InlineData(ChannelType.Android_IappPay, "com.iapppay.ipaysdk.IappPaySdk", "order", "600|60Diamond|{order}", NotPaidTip)]
    public void ChineseChannelsPayTheOrderThroughTheirSdkAndNotPaidEndsThePurchase(ChannelType channel, string java, string method, string args, string tip)
    {
        ChongZhiPanel panel = Open(channel, 3);
        int diamonds = Me.Diamond;
        // These two channels put the pay URL in their call arguments, so the controller must have
        // received it before buying.
        if (channel == ChannelType.Android_Oppo || channel == ChannelType.Android_360) Until(() => Controller.payUrl != string.Empty);

        Buy(Item(panel, 0), java, method);
        // IsChongZhi clears once the not-paid answer has ended the purchase.
        Until(() => !GameManager.IsChongZhi);
        Assert.NotEmpty(Controller.orderId);
        // The placeholders take this order's id, the test server's login URL and the player id,
        // and the recorded arguments are joined with | to compare as one string.
        Assert.Equal(args.Replace("{order}", Controller.orderId).Replace("{url}", server.LoginUrl).Replace("{id}", Me.id.ToString()),
            string.Join("|", Args(java, method)));
        // Two rows expect no tip at all after the unpaid answer.
        Assert.Equal(tip, TipText);
        Assert.Equal(diamonds, Me.Diamond);
    }

    [Theory]
    [InlineData(ChannelType.Android_Sj, "60Gem", 60, "")]
    [InlineData(ChannelType.Android_VK, "60Gem", 60, NotPaidTip)]
    [InlineData(ChannelType.Android_DraviTra, "130Diamond", 143, NotPaidTip)]
    public void GooglePlayPaysTheOrderAndOnlyAVerifiedPurchaseBringsDiamonds(ChannelType channel, string sku, int diamonds, string tip)
    {
        // The VK channel shows one item, the other two show two.
        ChongZhiPanel panel = Open(channel, channel == ChannelType.Android_VK ? 1 : 2);
        // diamonds becomes the expected total after a paid purchase; for the last row that is 143,
        // the item's 130 plus its 13 bonus.
        diamonds += Me.Diamond;

        // The first Buy is unpaid: the SKU and order id reach Pay, but VIP stays 0.
        Buy(Item(panel, 0), InAppSdk, "Pay");
        Assert.Equal(new object[] { sku, Controller.orderId }, Args(InAppSdk, "Pay"));
        Assert.Equal(tip, TipText);
        Assert.Equal("0", panel.vipLabel.text);

        // With the device now reporting paid, the second Buy is verified, VIP turns 1, the
        // diamonds arrive and no tip shows.
        AndroidDevice.paid = true;
        Buy(Item(panel, 0), InAppSdk, "Pay");
        Until(() => panel.vipLabel.text == "1");
        Assert.Equal(diamonds, Me.Diamond);
        Assert.Equal(string.Empty, TipText);
    }

    [Fact]
    public void APaidOrderLeftUnverifiedIsSentAgainWhenTheRechargeOpens()
    {
        ChongZhiPanel panel = Open(ChannelType.Android_Sj, 2);
        int diamonds = Me.Diamond;
        AndroidDevice.paid = true;
        string url = Config.LoginServerURL;
        Item(panel, 0).ChongZhi();
        Until(() => AndroidJavaObject.CallsTo(InAppSdk).Any(c => c.method == "Pay"));
        // Pointing the login URL at an offline path after Pay was called makes verification fail,
        // so the paid order stays saved under order_ plus its id and no diamonds are added.
        Config.LoginServerURL = url + "offline/";
        Until(() => TipText == NotPaidTip);
        Assert.True(PlayerPrefs.HasKey("order_" + Controller.orderId));
        Assert.Equal(diamonds, Me.Diamond);

        Config.LoginServerURL = url;
        // With the URL restored, reopening sends the saved order again: 60 diamonds arrive and the
        // key is removed.
        Reopen(2);
        Until(() => Me.Diamond == diamonds + 60 && !PlayerPrefs.HasKey("order_" + Controller.orderId));
    }

    [Fact]
    public void TheMonthCardGivesItsDiamondsOnceADayAndTheVipGiftIsBoughtOnce()
    {
        ChongZhiPanel panel = Open(ChannelType.Android_Sj, 2);
        int diamonds = Me.Diamond + 300;
        AndroidDevice.paid = true;
        // Buying rechargeType 6 adds 300 diamonds and raises VIP to 2.
        Item(panel, 6).ChongZhi();
        Until(() => Me.Diamond == diamonds);
        Assert.Equal(2, Me.vipLevel);

        // The first reopen pays the daily 100; the second, five frames on, pays nothing more.
        Reopen(2);
        Until(() => Me.Diamond == diamonds + 100);
        Reopen(2);
        Engine.Frames(5);
        Assert.Equal(diamonds + 100, Me.Diamond);

        panel.ShowVipPanel();
        Assert.True(panel.buyVipGiftBtn.activeSelf);
        // The gift is bought through a confirm tip that shows first.
        panel.OnShowBuyGiftTip();
        Assert.True(panel.buyGiftTipObj.activeSelf);
        panel.OnBuyVipGift();
        // The gift costs 50, so diamonds + 100 drops to diamonds + 50; a second buy leaves that
        // unchanged.
        Until(() => panel.boughtObj.activeSelf && Me.Diamond == diamonds + 50);
        Assert.False(panel.buyGiftTipObj.activeSelf || panel.buyVipGiftBtn.activeSelf);
        panel.OnBuyVipGift();
        Engine.Frames(5);
        Assert.Equal(diamonds + 50, Me.Diamond);
    }

    [Fact]
    public void LocalRechargeListsShowFromLevelEightWithTheFunctionOpenAndClose()
    {
        // The local recharge shield is opened on the server before entering.
        server.FunctionShields[(byte)FunctionShieldType.LocalRecharge] = (byte)FunctionShieldState.Open;
        ChongZhiPanel panel = Open(ChannelType.Android_Indonesia, 3);
        Assert.False(panel.localObj1.activeSelf);
        // Below level 8 the local lists stay hidden; at level 8 a refresh shows all three.
        Me.level = 8;
        panel.Refresh();
        Assert.True(panel.localObj1.activeSelf && panel.localObj2.activeSelf && panel.localObj3.activeSelf);
        NewChongZhiPanel local = panel.localPanel.GetComponent<NewChongZhiPanel>();

        // Each opener shows the local panel holding one item priced for its method.
        foreach (var open in new (System.Action, string)[] { (panel.openATMPanel, "Rp15000"), (panel.openTelkPanel, "Rp16500"), (panel.openStarPanel, "Rp17000") })
        {
            open.Item1();
            Assert.True(panel.localPanel.activeSelf);
            Assert.Equal(open.Item2, local.localization.GetComponentsInChildren<ChongZhiItem>().Single().moneyLabel.text);
        }
        // After the third opener the controller's current panel is 3, and closing resets it to 0.
        Assert.Equal(3, Controller.currPanel);
        local.CloseLocalPanel();
        Assert.False(panel.localPanel.activeSelf);
        Assert.Equal(0, Controller.currPanel);
    }

    [Fact]
    public void WindowsPhoneOffersAliPayOrPayPalForTheOrder()
    {
        ChongZhiPanel panel = Open(ChannelType.WPFULL, 3);
        Item(panel, 0).ChongZhi();
        Until(() => panel.ProviderObj.activeSelf);
        Assert.Equal("1AliPayOb", panel.AliPayObj.name);

        // Choosing PayPal hides the provider choice and opens the server's pay URL with this
        // order's id.
        panel.ToPayPal();
        Assert.False(panel.ProviderObj.activeSelf);
        Assert.Equal(server.LoginUrl + "openxlive/pay?provider=PayPal&orderId=" + Controller.orderId, Application.openedUrls.Last());
    }
}
