/*
 * Tests sailor management in the ship house: the recruiting list with its filters and paging,
 * dismissing sailors for sailor souls, and the posts of the chosen ship. Enter seeds the fake
 * server with the new player's sailors as (kind, ship) pairs, enters, and keeps the
 * SailorController once its list has loaded. Show opens a panel by path and waits until its
 * refresh has run. Turn checks that a page turn waits for its animation before the page label
 * changes. Lists are read through the active children of a grid, so hidden slots are never counted
 * as shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SailorTests : GameTest
{
    const string ShipHousePanelPath = "Prefabs/UI/ShipHousePanel";

    /// <summary>
    /// Set by Enter; tests that call EnterGame directly leave it unset.
    /// </summary>
    SailorController sailors;

    /// <summary>Enters the game with these sailors (kind, ship) and waits for their list.</summary>
    Player Enter(params (ushort, int)[] list)
    {
        server.NewPlayerSailors.Clear();
        server.NewPlayerSailors.AddRange(list);
        Player p = EnterGame("sam");
        sailors = (SailorController)p.GetHandler(HandlerType.Sailor);
        Until(sailors.IsEnd);
        return p;
    }

    /// <summary>
    /// n copies of the same (kind, ship) pair; ship defaults to 0.
    /// </summary>
    static (ushort, int)[] Many(ushort info, int n, int ship = 0) { return Enumerable.Repeat((info, ship), n).ToArray(); }

    static IEnumerable<T> Shown<T>(UIGrid grid) where T : Component
    {
        return grid.GetComponentsInChildren<T>().Where(i => i.gameObject.activeSelf);
    }

    static T Show<T>(string path) where T : BasePanel
    {
        PanelManager.GetInstance().ShowPanel(path);
        Until(() => Panel<T>(path) != null);
        Engine.Frames(2);   // its Init and Show, then its Refresh
        return Panel<T>(path);
    }

    /// <summary>Turns the page, checks the list waits for the turn, and runs the turn out.</summary>
    static void Turn(Action page, Animation ani, UILabel labPage, string dir)
    {
        string before = labPage.text;
        page();
        // Right after the call, the start animation plays while the label still shows the old
        // page; the wait then needs the end animation to have played out, and one more frame
        // follows.
        Assert.Equal(("Page" + dir + "Start", before), (ani.playing, labPage.text));
        Until(() => ani.playing == "Page" + dir + "End" && !ani.isPlaying);
        Engine.Frame();
    }

    [Fact]
    public void ManageSailorsPagesFiltersSelectsByQualityAndFires()
    {
        // Sixteen sailors: ten of kind 1, three of kind 3, two of kind 6 and one of kind 7 on ship
        // 9.
        Player p = Enter(Many(1, 10).Concat(Many(3, 3)).Concat(Many(6, 2)).Append(((ushort)7, 9)).ToArray());
        var g = Show<ManageSailorsGroup>(Config.ManageSailorsGroup);
        Func<string[]> names = () => Shown<SailorItem>(g.grid).Select(i => i.labName.text).ToArray();
        g.toggleSeaman.value = true;
        g.OnChecked();
        Assert.Equal(new[] { "Helmsman", "Stoker", "Stoker" }, names());
        g.toggleGunner.value = true;
        g.OnChecked();
        // The seaman filter alone shows three; with gunners added all 16 are counted, twelve on
        // page 1 and four on page 2.
        Assert.Equal(("16", "1 / 2"), (g.labTotalSailors.text, g.labPage.text));
        Assert.Equal(new[] { "Marksman", "Marksman", "Marksman", "Helmsman", "Stoker", "Stoker" }.Concat(Enumerable.Repeat("Gun Layer", 6)), names());

        Turn(g.PageDown, g.pageAni, g.labPage, "Down");
        Assert.Equal(("2 / 2", 4), (g.labPage.text, names().Length));
        g.PageDown();
        Turn(g.PageUp, g.pageAni, g.labPage, "Up");
        Assert.Equal(("1 / 2", 12), (g.labPage.text, names().Length));

        g.FireAll();
        // FireAll enters dismiss mode: the label reads Cancel, recruiting hides and the selection
        // bar shows.
        Assert.Equal(("Cancel", false, true, true), (g.fireLabel.text, g.ButtonRecruit.activeSelf, g.fireObj.activeSelf, g.SelectWin.activeSelf));
        g.toggleB.value = g.toggleD.value = g.toggleC.value = true;
        g.SelectB();
        // SelectB ticks only the first three shown items.
        Assert.Equal(new[] { true, true, true, false, false }, Shown<SailorItem>(g.grid).Take(5).Select(i => i.checkObj.activeSelf));
        g.SelectD();
        g.SelectC();
        // B, C and D together check 15 sailors; unticking D and adding the last sailor by hand
        // sets the group dismissed next.
        Assert.Equal(15, sailors.GetCheckedSailorDataList().Count);
        g.toggleD.value = false;
        g.SelectD();
        sailors.AddCheckedSailorData(sailors.GetAllSailorsList().Last());
        g.OnDismissal();
        Until(() => TipText == "Received Sailor souls x130.");
        // Dismissal pays 130 souls and leaves 11 sailors in the label and on the server, with one
        // Helmsman still checked.
        Assert.Equal(("11", 130, 11), (g.labTotalSailors.text, p.SailorSoul, server.SailorCount(p.id)));
        Assert.Equal("Helmsman", sailors.GetCheckedSailorDataList().Single().sailorInfo.name);

        sailors.GetCheckedSailorDataList().Clear();
        g.FireAllSailors();
        // With nothing checked, FireAllSailors only shows a tip.
        Assert.Equal("Select the sailors to dismiss first.", TipText);
        g.toggleD.value = true;
        g.SelectD();
        g.FireAllSailors();
        Until(() => g.labTotalSailors.text == "1");
        // Firing the D group leaves one sailor and adds 100 souls, 230 in all.
        Assert.Equal(("Received Sailor souls x100.", 230), (TipText, p.SailorSoul));
        g.FireAll();
        // Leaving dismiss mode restores the Dismiss label and recruiting, clears D and unticks the
        // remaining item.
        Assert.Equal(("Dismiss", true, false, false), (g.fireLabel.text, g.ButtonRecruit.activeSelf, g.toggleD.value, Shown<SailorItem>(g.grid).Single().checkObj.activeSelf));
    }

    [Fact]
    public void TheLoginBringsTheFlagShipWithTheCabinsOfItsTemplate()
    {
        Player p = EnterGame("sid");
        AbsWarship ship = ((ShipHouseController)p.GetHandler(HandlerType.ShipHouse)).curSelectShip;
        // The flagship is ship 1, a Frigate, owned by the player; its gunner cabin has three open
        // positions and its seaman cabin two.
        Assert.Equal((1, "Frigate", true, p), (ship.id, ship.warshipInfo.name, ship.isFlagShip, ship.owner));
        Assert.Equal(new[] { true, true, true, false }, ship.gunnerCabin.GetPositionStateList());
        Assert.Equal(new[] { true, true, false, false }, ship.seamanCabin.GetPositionStateList());
    }

    [Fact]
    public void TappingAPostListsTheFittingSailorsFourAPage()
    {
        // Eight sailors, one of them on ship 1 and the rest free.
        Enter(((ushort)1, 0), ((ushort)1, 1), ((ushort)2, 0), ((ushort)3, 0), ((ushort)3, 0), ((ushort)3, 0), ((ushort)4, 0), ((ushort)5, 0));
        ShipHousePanel panel = Show<ShipHousePanel>(ShipHousePanelPath);
        AllSailorsItemGroup g = panel.allSailorsItemGroup;
        Assert.False(g.gameObject.activeSelf);
        g.toggleInOffice.value = true;
        var posts = panel.inPositionSailorItemGroup.gunnerPostItemList.Concat(panel.inPositionSailorItemGroup.seamanPostItemList).ToList();
        // Tapping the second post shows the buttons of that post alone.
        posts[1].gameObject.SendMessage("OnClick");
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 8).Where(i => posts[i].buttons.activeSelf));
        Func<string[]> names = () => Shown<ShiphouseSailorItem>(g.grid).Select(i => i.labName.text).ToArray();
        // Names stay empty while the list fills, so the wait counts non-empty ones; four to a page
        // gives 1 / 2, sorted by school.
        Until(() => names().Count(n => n != "") == 4);
        Assert.Equal(new[] { "Sea Demon", "Marksman", "Marksman", "Marksman" }, names());
        Assert.Equal(("1 / 2", SailorSortState.SCHOOL), (g.labPage.text, sailors.sailorSortState));

        // Turning off the free filter leaves only the one sailor in office.
        g.toggleFree.value = false;
        g.OnCheckToggle();
        Assert.Equal(("1 / 1", "Gun Layer"), (g.labPage.text, names().Single()));
        g.toggleFree.value = true;
        g.OnCheckToggle();
        Turn(g.PageDown, g.pageAni, g.labPage, "Down");
        Assert.Equal(("2 / 2", "Gun Layer"), (g.labPage.text, names().Distinct().Single()));
        // On page 2 the first Gun Layer is free and the second is in office.
        Assert.Equal(new[] { false, true }, Shown<ShiphouseSailorItem>(g.grid).Select(i => i.inOfficeObj.activeSelf));
        Turn(g.PageUp, g.pageAni, g.labPage, "Up");

        ShiphouseSailorItem first = Shown<ShiphouseSailorItem>(g.grid).First();
        // The first item's appoint button is also the panel's guide button 23.
        Assert.Same(first.buttonShangRen, ShipHousePanel.instance.GuideBtn_list[23]);
        first.gameObject.SendMessage("OnClick");
        g.ShowSailorDetail();
        Assert.Equal((true, "Sea Demon"), (g.sailorDetail.gameObject.activeSelf, g.sailorDetail.labName.text));
        Until(() => g.sailorDetail.labReward.text == "Sailor souls x50");
        Assert.Equal("Sea Demon", g.sailorDetailItem.labName.text);

        // Recruiting opens the manage group with an empty list, 0 / 0, and its recruit button
        // showing.
        g.RecruitNewSailor();
        Until(() => Panel<ManageSailorsGroup>(Config.ManageSailorsGroup) != null && Panel<ManageSailorsGroup>(Config.ManageSailorsGroup).labPage.text == "0 / 0");
        Assert.True(Panel<ManageSailorsGroup>(Config.ManageSailorsGroup).ButtonRecruit.activeSelf);
        g.OnClose();
        Assert.False(g.gameObject.activeSelf);
    }

    [Fact]
    public void SailorsInPositionFillTheOpenPostsOfTheChosenShip()
    {
        // Three sailors sit on ship 1; the one on ship 2 and the free one must not fill a post.
        Enter(((ushort)1, 1), ((ushort)3, 1), ((ushort)2, 2), ((ushort)5, 1), ((ushort)6, 0));
        InPositionSailorItemGroup g = Show<ShipHousePanel>(ShipHousePanelPath).inPositionSailorItemGroup;
        Assert.Equal(new[] { "Gun Layer", "Marksman", "", "" }, g.gunnerPostItemList.Select(i => i.labName.text));
        Assert.Equal(new[] { "Deckhand", "", "", "" }, g.seamanPostItemList.Select(i => i.labName.text));
        var all = g.gunnerPostItemList.Concat(g.seamanPostItemList).ToList();
        // E marks an empty post, L a locked one and - a filled one: gunners filled, filled, empty,
        // locked; seamen filled, empty, locked, locked, matching the flagship's open positions.
        Assert.Equal("--EL-ELL", string.Concat(all.Select(i => i.emptyObj.activeSelf ? "E" : i.lockObj.activeSelf ? "L" : "-")));
        Assert.Equal(new[] { SailorType.GUNNER, SailorType.SEAMAN }, all.Select(i => i.sailorType).Distinct());
    }
}
