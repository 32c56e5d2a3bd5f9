/*
 * Drives the settings panel and the actions behind it as a logged-in player against the test
 * server. The tests check which buttons each channel and review state shows, gift-code and invite
 * exchanges, GM questions and replies, password change, account deletion and switching, sound,
 * language and sharing. Each test enters the game and opens the panel through Open, which waits
 * for a review-state answer before handing back the panel. The tests then set inputs and call
 * panel or SystemOptionAction methods, and wait with Until on tips, Debug lines, recorded Java
 * calls or server state. AccountControl.Channel is changed between steps, and the panel follows it
 * only after a refresh or a reopen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameClientNet;
using UnityEngine;
using Xunit;

/// <summary>The settings panel, gift codes, GM questions, language and sharing, from a logged-in player.</summary>
public class SettingsTests : GameTest
{
    /// <summary>
    /// Prefab path used both to show the panel and to look its component up again.
    /// </summary>
    const string Options = "Prefabs/UI/SystemOptionPanel";

    /// <summary>
    /// Fetched through GetInstance on every use rather than held in a field.
    /// </summary>
    static SystemOptionAction Action { get { return SystemOptionAction.GetInstance(); } }

    /// <summary>
    /// Takes the same lock on Debug.lines that the reward counter in the invite test takes while it
    /// enumerates the list.
    /// </summary>
    static int Examined()
    {
        lock (Debug.lines) return Debug.lines.Count(l => l.StartsWith("examine result"));
    }

    /// <summary>Shows the settings and waits for Start and for the review state that Show asks for.</summary>
    static SystemOptionPanel Open()
    {
        // The count taken before showing makes the wait below need a new review result rather than
        // one left from an earlier open; with 3 such lines before, the wait ends at the 4th.
        int asked = Examined();
        PanelManager.GetInstance().ShowPanel(Options);
        Until(() => Examined() > asked);
        // Two frames run after the answer so the panel's reaction to it is in place before its
        // objects are read.
        Engine.Frames(2);
        return Panel<SystemOptionPanel>(Options);
    }

    /// <summary>
    /// Sets the channel and then redraws the open panel, because a bare channel change does not
    /// touch an already shown panel.
    /// </summary>
    static void Refresh(ChannelType channel)
    {
        AccountControl.Channel = channel;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Returns activeSelf in argument order, so each expected array lines up position by position
    /// with the objects passed.
    /// </summary>
    static bool[] Shown(params GameObject[] objects)
    {
        return objects.Select(o => o.activeSelf).ToArray();
    }

    [Fact]
    public void ButtonsFollowChannelAreaAndReview()
    {
        EnterGame("captain");
        SystemOptionPanel p = Open();
        // App_Store, China: password and QQ, no GM, no sharing, no Russian binding
        Assert.Equal(new[] { true, true, false, true, false, false, false, false, false, false },
            Shown(p.Btn_PassWord, p.QQObj, p.Win_GMOnLine, p.DuiHuanObj, p.Obj_Ucube, p.Btn_share, p.Btn_invite, p.Obj_CommentTip, p.Btn_Mycard, p.tencentObj));
        // Under the starting channel the account button reads as log out, and after a refresh
        // under Android_360 it reads as switching.
        Assert.Equal("Log out", p.switchAccountLabel.text);
        Refresh(ChannelType.Android_360);
        Assert.Equal("Switch account", p.switchAccountLabel.text);

        // Under Android_VK, with no bound channel yet, the no-binding object shows and ucubeBound
        // stays hidden.
        Refresh(ChannelType.Android_VK);
        Assert.Equal(new[] { true, true, false, true, true, true, true, false },
            Shown(p.Win_GMOnLine, p.Obj_Ucube, p.Obj_HaveUcube, p.Obj_NoUcube, p.VKBtn, p.Btn_share, p.Btn_invite, p.bangdingItem.ucubeBound));
        // Adding Android_Ucube to the bound channels and refreshing swaps the two binding objects
        // and marks ucubeBound but not fbBound.
        Accounts.BdingChannel.Add((int)ChannelType.Android_Ucube);
        PanelManager.GetInstance().RefrushCurrentPanel();
        Assert.Equal(new[] { true, false, true, false }, Shown(p.Obj_HaveUcube, p.Obj_NoUcube, p.bangdingItem.ucubeBound, p.bangdingItem.fbBound));

        // Android_EFun hides gift exchange, GM and the binding block, while Android_DraviTraFB
        // shows share and invite yet still no GM.
        Refresh(ChannelType.Android_EFun);
        Assert.Equal(new[] { false, false, false }, Shown(p.DuiHuanObj, p.Win_GMOnLine, p.Obj_Ucube));
        Refresh(ChannelType.Android_DraviTraFB);
        Assert.Equal(new[] { true, true, false }, Shown(p.Btn_share, p.Btn_invite, p.Win_GMOnLine));

    }

    [Fact]
    public void SjShowsItsPromptsOutOfReviewAndMyCardFromItsLevel()
    {
        // The channel is set before entering, so the panel is built for Android_Sj from its first
        // show.
        AccountControl.Channel = ChannelType.Android_Sj;
        Player player = EnterGame("islander");
        SystemOptionPanel p = Open();
        Assert.Equal(new[] { true, true, false, false, false }, Shown(p.Obj_CommentTip, p.Obj_FacebookFenSi, p.Btn_Mycard, p.Win_GMOnLine, p.Btn_PassWord));
        // A level exactly equal to mycardLevel is enough for the card button, so the level check
        // is inclusive.
        player.level = (byte)GameManager.GetInstance().mycardLevel;
        PanelManager.GetInstance().RefrushCurrentPanel();
        Assert.True(p.Btn_Mycard.activeSelf);
        // Examine mode takes effect only after closing and reopening, since Open waits for a fresh
        // review result; in review the comment and fans prompts hide while the card button stays.
        server.SetExamineMode("islander", true);
        p.OnClose();
        Open();
        Assert.True(GameManager.isInReview);
        Assert.Equal(new[] { false, false, true }, Shown(p.Obj_CommentTip, p.Obj_FacebookFenSi, p.Btn_Mycard));
    }

    [Fact]
    public void GiftCodesAnswerTheirTipsAndRewards()
    {
        EnterGame("collector");
        // Only Java calls made after this point count, so calls made while entering the game are
        // ignored.
        int before = AndroidJavaObject.calls.Count;
        // Collects the first argument of every giftCode call made since entering; the asserts show
        // codes reach the Java side only under Android_Mzw.
        Func<object[]> codesToMzw = () => AndroidJavaObject.calls.Skip(before).Where(c => c.method == "giftCode").Select(c => c.args[0]).ToArray();
        // SEA-1 and SEA-2 share the launch batch, so once SEA-1 is used SEA-2 is refused as an
        // owned gift; SEA-3 belongs to another batch.
        server.AddGiftCode("SEA-1", "launch", (1, 2, 500), (2, 1001, 3));
        server.AddGiftCode("SEA-2", "launch", (1, 1, 50));
        server.AddGiftCode("SEA-3", "autumn", (1, 1, 10));

        SystemOptionPanel p = Open();
        // The click path is exercised once, and later codes go straight through ApplyDuiHuan.
        p.Input_DuiHuan.value = "NOPE";
        p.DuiHuanClick();
        Until(() => TipText == "No such gift code.");
        Action.ApplyDuiHuan("SEA-1");
        Until(() => TipText == "Received Gold x500, Medal x3.");
        // A successful exchange also writes its tip with a numeric id to Debug.lines.
        Assert.Contains("Tip 42001: Gift code exchanged.", Debug.lines);
        Action.ApplyDuiHuan("SEA-1");
        Until(() => TipText == "This gift code has been used.");
        Action.ApplyDuiHuan("SEA-2");
        Until(() => TipText == "You already have this gift.");
        Assert.Empty(codesToMzw());

        AccountControl.Channel = ChannelType.Android_Mzw;
        Action.ApplyDuiHuan("SEA-3");
        Until(() => TipText == "Received Diamond x10.");
        Assert.Equal(new object[] { "{\"code\":\"SEA-3\"}" }, codesToMzw());

        // The flag is cleared first so the wait sees the server's answer instead of a left-over
        // true; closing exchange on the server then turns it false.
        Action.DuiHuanState = false;
        Action.ApplyDuiHuanState();
        Until(() => Action.DuiHuanState);
        server.GiftExchangeOpen = false;
        Action.ApplyDuiHuanState();
        Until(() => !Action.DuiHuanState);
    }

    [Fact]
    public void GmQuestionsAreSentListedInOrderAndTheirReplyMarked()
    {
        Player player = EnterGame("asker");
        GmOnLineContoller gm = (GmOnLineContoller)player.GetHandler(HandlerType.GmOnline);
        // The second question is sent only after the first is counted, which fixes their order in
        // the later list.
        Action.SendGM("Lost ship", "My cruiser vanished.", 2);
        Until(() => gm.asknums == 1);
        Action.SendGM("Payment", "Where are my diamonds?", 1);
        Until(() => gm.asknums == 2);

        // The reply mark appears only after the server reply is followed by sendStartGameGMInfo,
        // and the panel shows it through UISpriteDian.
        Assert.False(gm.HasNewReply);
        server.ReplyGm(player.id, "Lost ship", "Found it in port.");
        Action.sendStartGameGMInfo();
        Until(() => gm.HasNewReply);
        SystemOptionPanel p = Open();
        Assert.True(p.UISpriteDian.activeSelf);

        p.openGmOnline();
        // Opening the GM window loads the questions in the order they were asked, and only the
        // answered one carries status 1.
        Until(() => gm.myaskinfo.Count == 2);
        Assert.Equal(new[] { "Lost ship", "Payment" }, gm.myaskinfo.Select(q => q.askTitle));
        myAskItemInfo first = gm.myaskinfo[0];
        Assert.Equal(("My cruiser vanished.", "Found it in port.", 1, 2, 1), (first.myAskQuestionsDescInfo, first.GmReplyDesc, (int)first.status, (int)first.askType, (int)first.askSort));
        Assert.Equal(("", 0, 2), (gm.myaskinfo[1].GmReplyDesc, (int)gm.myaskinfo[1].status, gm.myaskinfo[1].askNums));

        // read: no reply waits, and the list comes again without duplicates and without the mark
        Action.sendStartGameGMInfo();
        Until(() => !gm.HasNewReply);
        Action.getGmInfo();
        // A fresh list replaces the entries rather than appending to them, so the first entry
        // becomes a new object and the count stays 2.
        Until(() => gm.myaskinfo[0] != first);
        Assert.Equal(2, gm.myaskinfo.Count);
        Open();
        Assert.False(p.UISpriteDian.activeSelf);
    }

    [Fact]
    public void InviteCodeOfAnotherRoleBringsItsRewardOnce()
    {
        Player player = EnterGame("invitee");
        // The inviter's id is entered twice, after the player's own id and the unknown 99, and
        // only one reward tip may follow.
        uint inviter = server.AddRole(Accounts.currentServerId, "drake");
        Func<int> rewards = () => { lock (Debug.lines) return Debug.lines.Count(l => l.StartsWith("Tip 16201")); };
        int before = rewards();
        SystemOptionPanel p = Open();
        p.OnSpread();
        Assert.Equal(player.id.ToString(), p.Label_ID.text);
        foreach (uint id in new[] { player.id, 99u, inviter, inviter })
        {
            p.Input_ID.value = id.ToString();
            p.SpreadClick();
        }
        // The tip of a later request is waited on before the reward lines are counted.
        Action.ApplyDuiHuan("NOPE");
        Until(() => TipText == "No such gift code.");
        // Exactly one reward arrives, because the own id, the unknown id and the repeated id bring
        // none.
        Assert.Equal(before + 1, rewards());
        Assert.Contains("Tip 16201: Received Diamond x100.", Debug.lines);
    }

    [Fact]
    public void GmPanelSendsAQuestionAndListsItWithItsReply()
    {
        Player player = EnterGame("questioner");
        Open().openGmOnline();
        Until(() => Panel<GmOnlinePanel>(Config.GmOnlinePanel) != null);
        GmOnlinePanel gm = Panel<GmOnlinePanel>(Config.GmOnlinePanel);
        // Fills the three inputs and sends through the panel, the same way a player would.
        void Ask(string title, string text, string type)
        {
            gm.titleInput.value = title;
            gm.descInput.value = text;
            gm.typeInput.value = type;
            gm.SendClick();
        }
        Ask("Lost ship", "My cruiser vanished.", "2");
        // Each question is listed as title, colon and text on one line, with its reply on the next
        // line once given; the reply shows up only in the list refreshed by the second send.
        Until(() => gm.askListLabel.text == "Lost ship: My cruiser vanished.\n");
        server.ReplyGm(player.id, "Lost ship", "Found it in port.");
        Ask("Payment", "Where are my diamonds?", "1");
        Until(() => gm.askListLabel.text == "Lost ship: My cruiser vanished.\nFound it in port.\nPayment: Where are my diamonds?\n");
        // askNumLabel shows how many questions were sent.
        Assert.Equal("2", gm.askNumLabel.text);
    }

    [Fact]
    public void PasswordChangeChecksItsFieldsFirst()
    {
        EnterGame("sailor");
        SystemOptionPanel p = Open();
        p.OpenPassword();
        Assert.True(p.Win_PassWord.activeSelf);
        p.Input_Old.value = "pw";
        p.Input_New1.value = "new";
        // The blank and mismatch checks answer at once without waiting, while the old-password
        // check goes to the server and is waited on.
        p.ChangePassword();
        Assert.Equal("Please fill in every field.", TipText);
        p.Input_New2.value = "other";
        p.ChangePassword();
        Assert.Equal("The two new passwords differ.", TipText);
        p.Input_New2.value = "new";
        p.Input_Old.value = "wrong";
        p.ChangePassword();
        Until(() => TipText == "The old password is wrong.");
        p.Input_Old.value = "pw";
        p.ChangePassword();
        Until(() => TipText == "Password changed.");
        p.CancelPassword();
        Assert.False(p.Win_PassWord.activeSelf);
    }

    [Fact]
    public void DeletingTheAccountAsksForThePhrase()
    {
        EnterGame("leaver");
        SystemOptionPanel p = Open();
        p.LanGangCancelAccount();
        Assert.True(p.certificationTipObj.activeSelf);
        p.ShowCertificationTip();
        Assert.Equal("To delete the account, type DELETE below.", p.tipDesc.text);
        // The phrase is compared case by case, so lowercase is refused.
        p.InputDellet.value = "delete";
        p.ShowSecondPromptTip();
        Assert.Equal("The text does not match.", TipText);

        p.InputDellet.value = "DELETE";
        p.ShowSecondPromptTip();
        // The matching phrase ends at the start screen, and logging in with the same account
        // afterwards fails.
        BackAtStart();
        Accounts.StartCoroutine(Accounts.Login("leaver", "pw", Accounts.currentServerId, true));
        Until(() => TipText == "Wrong account or password.");
    }

    [Theory]
    [InlineData(ChannelType.App_Store)]
    [InlineData(ChannelType.Android_VK)]
    public void SwitchingAccountGoesThroughTheChannel(ChannelType channel)
    {
        AccountControl.Channel = channel;
        EnterGame("switcher");
        int before = AndroidJavaObject.calls.Count;
        Open().OnChengePlayer();
        // Only Android_VK logs out through its Java SDK class, App_Store makes no such call, and
        // both end at the start screen.
        Assert.Equal(channel == ChannelType.Android_VK, AndroidJavaObject.calls.Skip(before).Any(c => c.className == "cn.gamesdk.unity3d.VKGameSdk" && c.method == "Logout"));
        BackAtStart();
    }

    [Fact]
    public void SoundIsSwitchedAndRemembered()
    {
        EnterGame("listener");
        SystemOptionPanel p = Open();
        p.OnSound();
        SoundOptionPanel sound = p.Win_Sound.GetComponent<SoundOptionPanel>();
        Assert.True(p.Win_Sound.activeSelf && sound.soundToggle.value);
        // Turning sound off silences the music source immediately.
        sound.soundToggle.value = false;
        sound.OnSoundChange();
        Assert.Equal(0f, MusicManager.instance.GetComponent<AudioSource>().volume);
        p.CancelSound();
        Assert.False(p.Win_Sound.activeSelf);
        // Setting the toggle while the window is closed does not stick, because reopening reloads
        // the stored off state.
        sound.soundToggle.value = true;
        p.OnSound();
        Assert.False(sound.soundToggle.value);
    }

    [Fact]
    public void LanguagesComeFromTheirTableWithTheCurrentMarked()
    {
        EnterGame("linguist");
        // The stored language is set before opening, so the list marks English as current.
        PlayerPrefs.SetString("CurLanguage", "English");
        SystemOptionPanel p = Open();
        List<LanguageItem> items = p.languagePool.GetItemList().Select(i => i.GetComponent<LanguageItem>()).ToList();
        Assert.Equal(new[] { "中文", "English", "한국어" }, items.Select(i => i.nameLabel.text));
        Assert.Equal(new[] { false, true, false }, items.Select(i => i.selectObj.activeSelf));

        // Choosing an item applies that language and stores its name under CurLanguage.
        items[2].ChangeLanguage();
        Until(() => GameManager.GetInstance().language == GameLanguage.Korean);
        Assert.Equal("Korean", PlayerPrefs.GetString("CurLanguage"));
        p.ChangeLanguage();
        // After ShowLanguageTips opens the prompt for list entry 1, ChangeLanguage applies that
        // entry, which is English here.
        p.ShowLanguageTips(LanguagePool.GetLanguageList()[1]);
        Assert.True(p.LanguageTips.activeSelf);
        p.ChangeLanguage();
        Until(() => GameManager.GetInstance().language == GameLanguage.English);

        // Restarting the engine shows that the stored choice is read again at start.
        Engine.Reset();
        StartGame();
        Assert.Equal(GameLanguage.English, GameManager.GetInstance().language);
    }

    [Fact]
    public void SharesFillTheirCaptionAndHandItToTheChannel()
    {
        AccountControl.Channel = ChannelType.Android_FaceBook;
        EnterGame("boaster");
        ShareManager share = ShareManager.GetInstance();
        ChannelType fb = ChannelType.Android_FaceBook, vk = ChannelType.Android_VK;
        // Each row pairs a share call with the Java class it must reach, the caption it must pass,
        // and the integer that follows the caption among the SharePicture arguments.
        var shares = new (Action share, string javaClass, string caption, int kind)[]
        {
            (() => share.Share_ArenaFight(fb, "Kim"), "cn.gamesdk.unity3d.FBGameSdk", "Kim won an arena fight!", 2),
            (() => share.Share_NewCaptain(fb, "Nelson"), "cn.gamesdk.unity3d.FBGameSdk", "Nelson joined my fleet as captain!", 3),
            (() => share.Share_CatchShip(fb, "Hood"), "cn.gamesdk.unity3d.FBGameSdk", "I caught the Hood!", 0),
            (() => share.Share_NarmalGuanka(fb, "3-2"), "cn.gamesdk.unity3d.FBGameSdk", "I cleared stage 3-2!", 1),
            (() => share.Share_Drinking(vk, "Drake"), "cn.gamesdk.unity3d.VKGameSdk", "Drake came to drink with my captains!", 0),
            (() => share.Share_HardGuanka(vk, "5-1"), "cn.gamesdk.unity3d.VKGameSdk", "I cleared the hard stage 5-1!", 0),
            (() => share.Share_GuildWar3(vk, "Storm"), "cn.gamesdk.unity3d.VKGameSdk", "Our alliance won the war against Storm!", 0),
            (() => share.Share_GuildWar4(vk), "cn.gamesdk.unity3d.VKGameSdk", "I found my alliance. Join us at sea!", 0),
            (() => share.Share_Turntable(fb), "cn.gamesdk.unity3d.FBGameSdk", "I found the turntable's egg!", 0),
            (() => share.Share_MilitaryRank(fb), "cn.gamesdk.unity3d.FBGameSdk", "I was promoted at sea!", 0),
        };
        foreach (var s in shares)
        {
            // Counting per class before each call lets the wait notice the new call even though
            // earlier rows hit the same class.
            int before = AndroidJavaObject.CallsTo(s.javaClass).Count(c => c.method == "SharePicture");
            s.share();
            Until(() => AndroidJavaObject.CallsTo(s.javaClass).Count(c => c.method == "SharePicture") > before);
            object[] args = Args(s.javaClass, "SharePicture");
            Assert.Equal((s.caption, s.kind), ((string)args[1], (int)args[2]));
        }
        // The shared tip is waited for once, after all rows.
        Until(() => TipText == "Shared.");

        int calls = AndroidJavaObject.calls.Count;
        // A share under App_Store makes no Java call at all, which is checked after three frames.
        share.Share_CatchShip(ChannelType.App_Store, "Hood");
        Engine.Frames(3);
        Assert.Equal(calls, AndroidJavaObject.calls.Count);
        // Sharing needs FaceBook or VK, invite also works on DraviTraFB, and App_Store allows
        // neither.
        foreach (var c in new[] { (ChannelType.Android_FaceBook, true, true), (ChannelType.Android_VK, true, true), (ChannelType.Android_DraviTraFB, false, true), (ChannelType.App_Store, false, false) })
        {
            AccountControl.Channel = c.Item1;
            Assert.Equal((c.Item2, c.Item3), (share.CanShare(), share.CanInvite()));
        }
    }

    [Fact]
    public void CommentAndFansPromptsWaitForTheConnectionAndAreRemembered()
    {
        Player player = EnterGame("fan");
        SystemOptionPanel p = Open();
        // The comment prompt opens its URL at once, but its remembered flag stays 0 until the
        // server stores the comment, then becomes 1.
        p.CommentTip();
        Assert.Equal(Config.CommentURL, Application.openedUrls.Last());
        Assert.Equal(0, PlayerPrefs.GetInt("CommentTip" + player.id));
        Until(() => PlayerPrefs.GetInt("CommentTip" + player.id) == 1);
        Until(() => server.ShopComments(player.id).Count == 1);

        // With the connection closed the fans prompt still opens its URL, yet after three seconds
        // its flag is still 0 and the server holds only the comment's entry.
        NetManager.GetInstance().CloseNet();
        p.FacebookFenSi();
        Assert.Equal(Config.FacebookFansURL, Application.openedUrls.Last());
        float until = Time.time + 3f;
        Until(() => Time.time > until);
        Assert.Equal(0, PlayerPrefs.GetInt("FacebookFansTip" + player.id));
        Assert.Equal(new byte[] { 1 }, server.ShopComments(player.id));
    }
}
