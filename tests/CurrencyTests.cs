/*
 * Exercises the player's currency controller and the currency widgets inside a running game. Every
 * test enters with a new role through EnterGame, then reads and writes amounts, spends them,
 * prices shortfalls in diamonds, unlocks kinds, formats amounts and drives UI prefabs. Spending
 * failures are checked through the shared tip label text. The energy recovery countdown on the
 * controller appears only after the controller's first request is answered, so tests wait for it
 * with Until before changing it. Assertions compare whole sequences, so the order of kinds in each
 * list matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using T = Currency.CURRENCY_TYPE;

public class CurrencyTests : GameTest
{
    /// <summary>
    /// The cast assumes the CURRENCY handler is a CurrencyController.
    /// </summary>
    static CurrencyController Currencies(Player p) { return (CurrencyController)p.GetHandler(HandlerType.CURRENCY); }

    /// <summary>
    /// The amount goes in restAmount, the field the controller reads for needed and merged amounts.
    /// </summary>
    static Currency C(T type, int amount) { return new Currency { type = type, restAmount = amount }; }

    /// <summary>
    /// Loads the prefab named after the component type from Prefabs/UI and returns that component,
    /// so each widget prefab must carry a component of its own name.
    /// </summary>
    static R Make<R>() where R : Component
    {
        return (Object.Instantiate(Resources.Load("Prefabs/UI/" + typeof(R).Name)) as GameObject).GetComponent<R>();
    }

    [Fact]
    public void AmountsReadAndWriteThePlayersFieldsAndFeatGoesThroughTheRankData()
    {
        Player p = EnterGame("amy");
        CurrencyController cc = Currencies(p);
        T[] kinds = { T.DIAMOND, T.GOLD, T.STEEL, T.OIL, T.COLORMETAL, T.PRECISIONPART, T.EXP, T.FRIENDPOINT,
            T.SCORE, T.ENERGY, T.PRESTIGE, T.PVP_POINT, T.GUILD_POINT, T.CAPTAIN_POINT, T.SailorSoul };
        // Each kind gets a distinct value, 100 plus its enum number, so a kind wired to the wrong
        // player field shows up as a mismatch below.
        foreach (T kind in kinds) cc.SetCurrencyAmount(kind, 100 + (int)kind);

        Assert.Equal(kinds.Select(k => 100 + (int)k), kinds.Select(cc.GetCurrencyAmount));
        // The same values must appear in the player's own fields, listed in the same order as
        // kinds, which shows the controller writes straight through to them.
        Assert.Equal(kinds.Select(k => 100 + (int)k), new[] { p.Diamond, p.gold, p.Iron, p.Oil, p.ColorMetal, p.PartsSpare,
            p.exp, p.FriendPoint, p.Score, p.Energy, p.prestige, p.pvpPoint, p.guildPoint, p.captainPoint, p.SailorSoul });
        // UNION_OIL has no stored amount, and the controller answers -1 for it.
        Assert.Equal(-1, cc.GetCurrencyAmount(T.UNION_OIL));
        p.exp_max = 500;
        // EXP takes its cap from exp_max, while GOLD has no cap and yields -1.
        Assert.Equal(500, cc.GetCurrencyMaxLimit(T.EXP));
        Assert.Equal(-1, cc.GetCurrencyMaxLimit(T.GOLD));

        // With no military rank data assigned, FEAT reads back the value just set.
        cc.SetCurrencyAmount(T.FEAT, 50);
        Assert.Equal(50, cc.GetCurrencyAmount(T.FEAT));
        var rank = (MilitaryRankController)p.GetHandler(HandlerType.MILITARY_RANK);
        // From here FEAT reads come from the rank data's selfExploit, so 7 replaces the 50 set
        // above.
        rank.militaryRankData = new MilitaryRankData { selfExploit = 7 };
        Assert.Equal(7, cc.GetCurrencyAmount(T.FEAT));
        // A write now lands in both selfExploit and p.Feat.
        cc.SetCurrencyAmount(T.FEAT, 9);
        Assert.Equal(new[] { 9, 9 }, new[] { rank.militaryRankData.selfExploit, p.Feat });
    }

    [Fact]
    public void SpendingChecksPromptByKindAndForTheMissingPartOnly()
    {
        Player p = EnterGame("bob");
        CurrencyController cc = Currencies(p);
        p.gold = 100;
        p.Diamond = 0;
        p.Iron = 0;

        // With 100 gold, spending 350 fails, and the prompt names only the missing 250, priced at
        // 3 diamonds. The tip manager keeps that shortfall as its single currency entry.
        Assert.False(cc.UseCurrency(T.GOLD, 350));
        Assert.Equal("Missing Gold x250: make it up with 3 diamonds?", TipText);
        Assert.Equal(250, TipManager.GetInstance().GetCurrencyList().Single().restAmount);
        // These kinds get their own fixed message instead of a diamond offer, and spending 1 of
        // each fails here.
        var prompts = new Dictionary<T, string> { { T.FRIENDPOINT, "Not enough points." }, { T.DIAMOND, "Not enough diamonds. Recharge now?" },
            { T.GUILD_POINT, "Not enough alliance coins." }, { T.CAPTAIN_POINT, "Not enough captain souls." } };
        foreach (var kind in prompts)
        {
            Assert.False(cc.UseCurrency(kind.Key, 1));
            Assert.Equal(kind.Value, TipText);
        }

        // Clearing the label first proves that spending exactly the 100 gold held raises no tip.
        TipManager.GetInstance().tipLabel.text = string.Empty;
        Assert.True(cc.UseCurrency(T.GOLD, 100));
        Assert.Equal(string.Empty, TipText);
        // only a shortfall of energy asks to buy it; the recovery request after both is answered last
        Until(() => cc.enemyRecoveryTime != null);
        p.Energy = 5;
        // Spending all 5 energy succeeds, and asking for 6 then fails.
        Assert.True(cc.UseCurrency(T.ENERGY, 5));
        Assert.False(cc.UseCurrency(T.ENERGY, 6));
        // A high countdown followed by a recovery request lets the test see the server's answer as
        // the countdown dropping under 400. The buy count is checked only after that.
        cc.enemyRecoveryTime.currentTime = 1000f;
        cc.ApplyRecoverJingLi();
        Until(() => cc.enemyRecoveryTime.currentTime < 400f);
        Assert.Equal(1, server.EnergyBuys(p.id));

        // The combined prompt lists each short kind with its missing amount and one diamond total,
        // and the zero diamond entry does not appear in it.
        var need = new List<Currency> { C(T.GOLD, 300), C(T.STEEL, 100), C(T.DIAMOND, 0) };
        Assert.False(cc.IsHaveCurrency(need));
        Assert.False(cc.UseAllCurrency(need, null, null));
        Assert.Equal("Missing Gold x200, Steel x100: make it up with 4 diamonds?", TipText);
        // Asking for 100 gold alone passes, where the three-entry list failed.
        Assert.True(cc.IsHaveCurrency(new List<Currency> { C(T.GOLD, 100) }));
    }

    [Fact]
    public void DiamondPricesFollowTheRatesTheItemPriceAndTheVipTable()
    {
        Player p = EnterGame("cid");
        CurrencyController cc = Currencies(p);

        // A gold shortfall of 250 costs 3 diamonds, while SailorSoul has no diamond price and
        // yields 0.
        Assert.Equal(3, cc.GetCoveredDiamond((byte)T.GOLD, 250));
        Assert.Equal(0, cc.GetCoveredDiamond((byte)T.SailorSoul, 250));
        // Pricing a list gives one total for all entries, here 5.
        Assert.Equal(5, cc.GetCoveredDiamondByMulti(new List<Currency> { C(T.GOLD, 250), C(T.STEEL, 100) }));
        // Item 1001 is priced per item, 3 of them at 60 diamonds, and the failed call shows the
        // item's prompt with that price.
        Assert.False(cc.UseItemCoveredDiamond(3, 1001, null, null));
        Assert.Equal("Missing Medal: make it up with 60 diamonds?", TipText);

        // At VIP 0, CostNeedOrgDiamond gives 0 for 600, 11 for 601 and 12 for 720, and
        // CostNeedDiamond agrees with it at 601.
        Assert.Equal(new[] { 0, 11, 12, 11 }, new[] { cc.CostNeedOrgDiamond(600), cc.CostNeedOrgDiamond(601), cc.CostNeedOrgDiamond(720), cc.CostNeedDiamond(601) });
        // At VIP level 1 the free part ends at 300. At 301 the original price is 6, but the price
        // after the VIP table is applied is 3.
        p.vipLevel = 1;
        Assert.Equal(new[] { 0, 6, 3 }, new[] { cc.CostNeedOrgDiamond(300), cc.CostNeedOrgDiamond(301), cc.CostNeedDiamond(301) });

        // Merge sums amounts of the same kind in first-seen order and leaves its inputs unchanged,
        // so first's oil entry still holds 2.
        var first = new List<Currency> { C(T.GOLD, 1), C(T.OIL, 2) };
        List<Currency> merged = cc.Merge(first, new List<Currency> { C(T.OIL, 3), C(T.STEEL, 4) });
        Assert.Equal(new[] { (T.GOLD, 1), (T.OIL, 5), (T.STEEL, 4) }, merged.Select(c => (c.type, c.restAmount)));
        Assert.Equal(2, first[1].restAmount);
    }

    [Fact]
    public void CurrenciesUnlockPerPlayerOrWithTheirMineOpen()
    {
        Player p = EnterGame("dan");
        CurrencyController cc = Currencies(p);

        // Oil starts locked. Opening it stores 1 under a PlayerPrefs key built from the player id,
        // so the flag belongs to that id.
        Assert.False(cc.CheckOpenCurrency(T.OIL));
        cc.OpenCurrency(T.OIL);
        Assert.True(cc.CheckOpenCurrency(T.OIL));
        Assert.Equal(1, PlayerPrefs.GetInt(p.id + "GetCurrency_Oil"));
        // A different id points at another key, so oil reads locked again.
        p.id++;
        Assert.False(cc.CheckOpenCurrency(T.OIL));
        // At level 10, oil and color metal read open with no saved flag, precision parts do not,
        // and diamonds read open too.
        p.level = 10;
        Assert.Equal(new[] { true, true, false, true }, new[] { T.OIL, T.COLORMETAL, T.PRECISIONPART, T.DIAMOND }.Select(cc.CheckOpenCurrency));
    }

    [Fact]
    public void DisplayTextAbbreviatesByLanguageAndNamesEachKind()
    {
        EnterGame("eve");
        // In the default language, amounts up to 9999 stay whole and larger ones are shown in 万
        // units, where 1234567 gives 123万 with no decimals.
        Assert.Equal(new[] { "9999", "1.23万", "1.23万", "123万" }, new[] { 9999f, 12300f, 12345f, 1234567f }.Select(Currency.ToChineseK));
        GameManager.GetInstance().language = GameLanguage.English;
        // In English, 999 stays whole, thousands use K and millions use M, and trailing zeros are
        // dropped, as 1.5K and 3M show.
        Assert.Equal(new[] { "999", "1.5K", "12.34K", "3M", "1.23M" }, new[] { 999f, 1500f, 12345f, 3000000f, 1234567f }.Select(Currency.ToChineseK));

        // The strings are parallel $-separated lists of types and amounts, so entry i pairs the
        // i-th number of each.
        List<Currency> list = Currency.GetCurrencyListByString("1$11$9", "5$6$7");
        Assert.Equal(new[] { (T.DIAMOND, 5), (T.ENERGY, 6), (T.FEAT, 7) }, list.Select(c => (c.type, c.restAmount)));
        Assert.Equal(new[] { "z_zuanshi0", "z_zuanshi", "P_zuanshi", "Diamond" }, new[] { list[0].spriteName, list[0].iconTexture, list[0].GetIconName(), list[0].ChineseName });
        // ENERGY is shown with the gold sprite names and the generic undefined-currency name.
        Assert.Equal(new[] { "z_jinbi0", "z_jinbi", "z_jinbi", "未定义的货币" }, new[] { list[1].spriteName, list[1].iconTexture, list[1].GetIconName(), list[1].ChineseName });
        // FEAT has a name but an empty sprite name.
        Assert.Equal(new[] { string.Empty, "Feat" }, new[] { list[2].spriteName, list[2].ChineseName });
    }

    [Fact]
    public void EnergyRecoveryAsksTheServerAndAsksAgainWhenTheCountdownEnds()
    {
        Player p = EnterGame("fay");
        CurrencyController cc = Currencies(p);
        // Right after entering, the countdown comes from the server's first answer and sits
        // between 290 and 300.
        Until(() => cc.enemyRecoveryTime != null);
        Assert.InRange(cc.enemyRecoveryTime.currentTime, 290f, 300f);

        // Set almost to zero, the countdown runs out within a frame or two, and the controller
        // then asks again, whose answer resets it above 200.
        cc.enemyRecoveryTime.currentTime = 0.05f;
        Until(() => cc.enemyRecoveryTime.currentTime > 200f);

        // OnCurrencyRecover(0) sends no request, since 45 frames later the countdown has only
        // ticked down from 1000. Passing 1 does ask, and the answer brings it under 400.
        cc.enemyRecoveryTime.currentTime = 1000f;
        var energy = new TimeRecoveryCurrency(cc, T.ENERGY);
        energy.OnCurrencyRecover(0);
        Engine.Frames(45);
        Assert.True(cc.enemyRecoveryTime.currentTime > 900f);
        energy.OnCurrencyRecover(1);
        Until(() => cc.enemyRecoveryTime.currentTime < 400f);
    }

    [Fact]
    public void WidgetsShowCurrenciesItemsAndRewards()
    {
        Player p = EnterGame("gus");
        var medals = new BackpackData { id = 1001, num = 0 };

        // A currency shows as a bold name plus a count with the sprite hidden. A type-2 reward
        // shows the item name with the count folded in, and the count label is hidden.
        var item = Make<CurrencyOrItem>();
        item.SetItem(C(T.PRESTIGE, 1500));
        Assert.Equal(new[] { "[b]Prestige", "1500" }, new[] { item.CurrencyLabel.text, item.label_count.text });
        Assert.False(item.sprite.gameObject.activeSelf);
        item.SetItem(new RewardData { rewardType = 2, rewardId = 1001, rewardCount = 4 });
        Assert.Equal("Medalx4", item.label_name.text);
        Assert.False(item.label_count.gameObject.activeSelf);

        // Reward type 1 is read as a currency id and hides the icon, while a backpack entry shows
        // the item's texture.
        var label = Make<CurrencyOrItemLabel>();
        label.SetItem(new RewardData { rewardType = 1, rewardId = (int)T.FEAT, rewardCount = 12 });
        Assert.Equal(new[] { "Feat", "12" }, new[] { label.CurrencyLabel.text, label.num.text });
        Assert.False(label.icon.gameObject.activeSelf);
        label.SetItem(medals);
        Assert.Equal("P_xunzhang", label.icon.icon.mainTexture.name);

        // A currency reward shows its texture and an x-prefixed count.
        var goods = Make<GoodsOrCurrencyItem>();
        goods.SetItemValue(new RewardData { rewardType = 1, rewardId = (int)T.DIAMOND, rewardCount = 2000 });
        Assert.Equal(new[] { "P_zuanshi", "x2000" }, new[] { goods.icon.icon.mainTexture.name, goods.label_num.text });

        // Show on a currency result gives the name with its count and no tip. For an item it gives
        // the bare name and puts the item's description in the tip label.
        var result = Make<FireCaptainResultGoodsItem>();
        result.SetItem(C(T.GOLD, 5));
        TipManager.GetInstance().tipLabel.text = string.Empty;
        result.Show();
        Assert.Equal(new[] { "Gold x 5", string.Empty }, new[] { result.nameLabel.text, TipText });
        result.SetItem(medals);
        result.Show();
        Assert.Equal(new[] { "Medal", "Medal: Trades for captains." }, new[] { result.nameLabel.text, TipText });

        // For building 12 the label reads as not open, in red, until the player level is 5, and
        // then shows the output per hour.
        var output = Make<OutPutShowItem>();
        var mine = (AbsMineConstruction)((ConstructionController)p.GetHandler(HandlerType.BUILDING)).GetBuilding(12);
        output.SetValue(mine);
        Assert.Equal(new[] { "z_shiyou0", "[FF0000]Not open yet" }, new[] { output.currencyType.spriteName, output.label_count.text });
        p.level = 5;
        output.SetValue(mine);
        Assert.Equal("600/h", output.label_count.text);
    }

    [Fact]
    public void PlayerDetailShowsThePlayerAndChoosingAnIconSavesIt()
    {
        // Opening the change-name shield on the server before login is what makes the change-name
        // button appear.
        server.FunctionShields[(byte)FunctionShieldType.ChangeName] = (byte)FunctionShieldState.Open;
        Player p = EnterGame("hal");
        // These values feed the labels checked below: exp over exp_max, prestige in 万 form, and
        // energy over its maximum.
        p.exp_max = 500; p.exp = 120; p.fightPower = 3456; p.prestige = 12345; p.Energy = 30; p.MaxEnergy = 100;
        Until(() => Currencies(p).enemyRecoveryTime != null);
        // With 59.8 s left and a frame run, the timer label shows whole seconds as 59s.
        Currencies(p).enemyRecoveryTime.currentTime = 59.8f;
        var detail = Make<PlayerDetail>();
        detail.Init();
        detail.Show();
        detail.Refresh();
        Engine.Frame();

        Assert.True(detail.changeName.activeSelf);
        Assert.Equal(new[] { "120/500", "3456", "1.23万", "30/100" },
            new[] { detail.expLabel.text, detail.fightPowerLable.text, detail.prestigeLabel.text, detail.labEnergy.text });
        Assert.Equal("59s", detail.timeLabel.text);

        PlayerIconItem[] icons = detail.changePlayerIcon.grid.GetComponentsInChildren<PlayerIconItem>();
        Assert.Equal(new[] { "icon1", "icon2", "icon3" }, icons.Select(i => i.icon.icon.mainTexture.name));
        // Selecting the third icon moves the selection mark to it alone and sends the change,
        // whose answer sets iconId to 3 and icon to icon3.
        icons[2].Select();
        Assert.Equal(new[] { false, false, true }, icons.Select(i => i.selectObj.activeSelf));
        Until(() => p.iconId == 3);
        Assert.Equal("icon3", p.icon);
    }

    [Fact]
    public void ANewRoleHasTheCapsOfItsLevel()
    {
        Player p = EnterGame("ned");
        // A fresh role starts with an exp cap of 150 and an energy cap of 100.
        Assert.Equal((150, 100), (p.exp_max, p.MaxEnergy));
    }
}
