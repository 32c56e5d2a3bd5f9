/*
 * Tests the chat panel with alice on the game client and other players as raw TCP clients that
 * register over HTTP and speak the game's framed protocol. Each test opens the panel through Open;
 * other players say things with message 2503, and what the server forwards (2504 for world text,
 * 2502 for whispers) is taken with Read, which checks each message's id in arrival order, so every
 * forwarded message must be read before a later one can be. Lines turns the panel's line items
 * into tag-and-text strings for the assertions, and LineOf waits for a sender's line before
 * picking it to open the player menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Util;
using Xunit;

public class ChatTests : GameTest
{
    Player alice;
    ChatPanel panel;
    /// <summary>
    /// Looked up on each use from alice's handlers, so it follows whichever player Open last
    /// entered.
    /// </summary>
    ChatController Chat { get { return (ChatController)alice.GetHandler(HandlerType.CHAT); } }

    /// <summary>alice in the game at the level, the chat panel open, 5 s gone since the start.</summary>
    void Open(byte level = 9)
    {
        // The pool is static and keeps lines from earlier tests, which would appear in Lines.
        ChatPool.Clear();
        alice = EnterGame("alice");
        alice.level = level;
        PanelManager.GetInstance().ShowPanel(Config.ChatPanel, false, false);
        // Game time past 5 s keeps the first world message clear of the 5-second spacing between
        // world messages.
        Until(() => Panel<ChatPanel>(Config.ChatPanel) != null && Chat.chatPanel != null && Time.time > 5);
        panel = Panel<ChatPanel>(Config.ChatPanel);
    }

    OtherPlayer Join(string name) { return new OtherPlayer(server, Accounts.currentServerId, name); }

    void Say(string text)
    {
        panel.input.value = text;
        panel.Send();
    }

    // The lines shown: channel tag and name, then the text
    List<string> Lines { get { return panel.tableGO.GetComponentsInChildren<ChatLineItem>().Select(l => l.channelLabel.text + " " + l.infoLabel.text).ToList(); } }

    ChatLineItem LineOf(string name)
    {
        // The name sits between colour tags, so "]bob[" matches "[00BFFF]bob[-]" and not a text
        // that merely contains "bob".
        Until(() => Lines.Any(l => l.Contains("]" + name + "[")));
        return panel.tableGO.GetComponentsInChildren<ChatLineItem>().First(l => l.m_MsgInfo.playername == name);
    }

    /// <summary>
    /// Reads fields in layout order: 's' a string with an int16 length, 'i' an int32, any other
    /// letter a byte, joined by spaces; 'i','s','s' on a 2504 gives "7 alice Hello bob" for sender
    /// id 7.
    /// </summary>
    static string Read(ByteBuffer b, params char[] layout)
    {
        return string.Join(" ", layout.Select(k =>
        {
            if (k == 's') { string s; b.ReadStringByInt16(out s); return s; }
            if (k == 'i') { int i; b.ReadInt32(out i); return i.ToString(); }
            byte v; b.ReadByte(out v); return v.ToString();
        }));
    }

    [Fact]
    public void WorldMessagesCrossBetweenPlayersAndShowAsLinesAndInTheBubble()
    {
        Open();
        using (OtherPlayer bob = Join("bob"))
        {
            panel.toggleAll.value = true;
            panel.CheckChannel();
            // The padding is trimmed on both ends before sending; bob receives "Hello bob".
            Say("  Hello bob ");

            Assert.Equal(alice.id + " alice Hello bob", Read(bob.Read(2504), 'i', 's', 's'));
            Assert.Equal(string.Empty, panel.input.value);
            // A world message's body is the text and a byte, here 0.
            bob.Send(2503, b => { b.WriteStringByInt16("Hi alice"); b.WriteByte(0); });
            LineOf("bob");
            Assert.Contains("[00BFFF][World][-][00BFFF]bob[-] [FFFFFF]Hi alice[-]", Lines);
            Assert.Contains("[00BFFF][World][-][00BFFF]alice[-] [FFFFFF]Hello bob[-]", Lines);

            PlayerTitle.GetInstance().gameObject.SetActive(true);   // the main screen's bar
            // The main screen's bubble shows the last world line as "name: text".
            Until(() => PlayerTitle.GetInstance().chatMaopao.textLabel.text == "bob: Hi alice");
        }
    }

    [Fact]
    public void SendRefusesEmptyTextStarsShieldedWordsAndFlagsStockPhrases()
    {
        Open();
        Say("   ");
        Assert.Equal("Please type a message.", TipText);

        Say("you SCUM");
        // Waits out the 5-second spacing so the stock phrase is not refused.
        float sent = Time.time;
        Until(() => Time.time > sent + 5);
        panel.UsefullWord();
        panel.commonWord.GetComponentsInChildren<WordLabelItem>()[1].SendMessage("OnClick");   // a phrase's tap
        Assert.Equal("Anyone for a duel?", panel.input.value);
        Assert.False(panel.WordLabel.activeSelf);
        panel.Send();

        Until(() => server.WorldChat.Count == 2);
        // The typed message arrives starred and flagged 0; the stock phrase is flagged 1.
        Assert.Equal(new[] { (alice.id, "you ****", (byte)0), (alice.id, "Anyone for a duel?", (byte)1) }, server.WorldChat);
        Assert.Contains(Lines, l => l.EndsWith(" [FFFFFF]you ****[-]"));
    }

    [Fact]
    public void WorldChatNeedsLevelNineAndFiveSecondsBetweenMessagesWhispersATargetAndGuildAGuild()
    {
        Open(8);
        Say("hi");
        Assert.Equal("World chat opens at level 9.", TipText);
        alice.level = 9;
        // At level 9 the first message goes out; the second, sent at once, hits the spacing.
        Say("hi");
        Say("hi again");
        Assert.Equal("Please wait 5 seconds between world messages.", TipText);

        panel.togglePrivate.value = true;
        panel.CheckChannel();
        Say("psst");
        Assert.Equal("Choose a player to whisper to.", TipText);

        panel.toggleArmy.value = true;
        panel.CheckChannel();
        Say("guild?");
        Assert.Equal("You are not in a guild.", TipText);
        Until(() => server.WorldChat.Count == 1);
        // Ten frames give any wrongly sent message time to arrive before checking that only one
        // did.
        Engine.Frames(10);
        Assert.Single(server.WorldChat);
    }

    [Fact]
    public void WhispersFromALinesMenuOrFromFriendsReachOnlyTheirTarget()
    {
        Open();
        using (OtherPlayer bob = Join("bob"))
        using (OtherPlayer carol = Join("carol"))
        {
            bob.Send(2503, b => { b.WriteStringByInt16("Anyone?"); b.WriteByte(0); });
            // Both drain the forwarded world message so their next Read meets the message that
            // follows it.
            bob.Read(2504);
            carol.Read(2504);
            LineOf("bob").CheckPlayer();
            Assert.True(panel.ChatFriend.activeSelf);
            Assert.True(panel.Btn_AddFriend.activeSelf);
            panel.ChatPrivate();
            Say("psst bob");

            // The whisper's fields: a byte 0, alice's id and name, a byte 0, then the text.
            Assert.Equal("0 " + alice.id + " alice 0 psst bob", Read(bob.Read(2502), 'b', 'i', 's', 'b', 's'));
            Until(() => ChatPool.GetPanelMsg(ChatPool.e_ChannelStyle.Private).Count == 2);
            // Every line shown is in the private form, addressed from "you" to bob.
            Assert.All(Lines, l => Assert.StartsWith("[CC66FF][Private][-][FFFF00]you[-][FFFFFF] to [-][CC66FF]bob[-]: ", l));

            panel.FriendToChat((int)carol.Id, "carol", 0);
            Say("psst carol");
            Assert.Equal("0 " + alice.id + " alice 0 psst carol", Read(carol.Read(2502), 'b', 'i', 's', 'b', 's'));
            carol.Send(2503, b => { b.WriteStringByInt16("bye"); b.WriteByte(0); });
            // carol's world message reaches bob; his only earlier message was the whisper already
            // read.
            Assert.Equal(carol.Id + " carol bye", Read(bob.Read(2504), 'i', 's', 's'));
        }
    }

    [Fact]
    public void ServerBroadcastsRollNoticesAndGuildWarReportsReachThePlayer()
    {
        Open();
        // Both names go into message 41060's duel notice, winner first.
        server.Broadcast(41060, "alice", "bob");
        server.Broadcast(41060, "bob", "alice");
        Until(() => Lines.Count == 2);
        Assert.Equal(new[] { "alice defeated bob in a duel!", "bob defeated alice in a duel!" },
            ChatPool.GetPanelMsg(ChatPool.e_ChannelStyle.All).Cast<ChatMsgInfo>().Select(m => m.chatstr));

        ChatAction.GetInstance().ApplyRollMsg("Double rewards tonight");
        // Roll messages are queued on TipManager, not in the chat lines.
        Until(() => TipManager.GetInstance().RollList.Contains("Double rewards tonight"));

        server.JoinGuild("alice", "Sea Wolves");
        server.ReportGuildWar("Sea Wolves", "Sea Wolves won the guild war");
        Until(() => TipText == "Sea Wolves won the guild war");
    }

    [Fact]
    public void ViewingAPlayerShowsTheirDetails()
    {
        Open();
        using (OtherPlayer bob = Join("bob"))
        {
            server.JoinGuild("bob", "Sea Wolves");
            bob.Send(2503, b => { b.WriteStringByInt16("Look at me"); b.WriteByte(0); });
            LineOf("bob").CheckPlayer();
            panel.ViewPlayerInfo();

            ChatPlayerDetail d = panel.detail;
            Until(() => d.label_name.text == "bob");
            Assert.True(panel.detailPanel.activeSelf);
            // The id shown is the server id times 1000000 plus bob's id: server 3 and id 42 give
            // 3000042; the long keeps the product from overflowing int.
            Assert.Equal(new[] { "Lv.1", "Sea Wolves", "200", (Accounts.currentServerId * 1000000L + bob.Id).ToString(), "VIP 0" },
                new[] { d.label_lv.text, d.label_guild.text, d.label_combat.text, d.label_id.text, d.laber_VipLevel.text });
        }
    }

    [Fact]
    public void ADuelBuildsThePlayersOrARobotsFleetAndStartsAPlayerDuel()
    {
        Open();
        BattleController battle = (BattleController)alice.GetHandler(HandlerType.BATTLE);
        using (OtherPlayer bob = Join("bob"))
        {
            bob.Send(2503, b => { b.WriteStringByInt16("Duel me"); b.WriteByte(0); });
            LineOf("bob").CheckPlayer();
            panel.playerPK();
            Until(() => battle.enemyShips.Count == 2);

            Assert.Equal(BattleMode.playerPK, battle.battleMode);
            Assert.True(Chat.PKmode);
            Assert.False(Chat.isRobot);
            // bob's fleet in order: his flagship first at position 0, the second ship owned by
            // bob.
            Assert.Equal(new ushort[] { 101, 102 }, battle.enemyShips.Select(s => s.warshipInfo.id));
            Assert.Equal(new[] { true, false }, battle.enemyShips.Select(s => s.isFlagShip));
            Assert.Equal(new[] { 0, 1 }, battle.enemyShips.Select(s => s.posInTeam));
            Assert.Equal("bob", battle.enemyShips[1].owner.name);
        }

        // With no player of this id, the duel is built against a robot fleet.
        Chat.selectPlayerID = 999;   // no player's id
        panel.playerPK();
        Until(() => Chat.isRobot);
        List<AbsWarship> robot = battle.enemyShips;
        Assert.Equal(new ushort[] { 201, 202 }, robot.Select(s => s.warshipInfo.id));
        Assert.True(robot[0].isFlagShip);
        Assert.Equal(9001, robot[0].captain.infoId);
        Assert.Null(robot[1].captain);
        Assert.Equal(new ushort[] { 301, 302 }, robot[0].GetUnitCollection().units);
        // The second ship's only buff is the same object as the flagship's captain.
        Assert.Same(robot[0].captain, robot[1].spellBuffs.Single());
    }

    /// <summary>A second player: registered over HTTP, then in the game on its own connection.</summary>
    sealed class OtherPlayer : IDisposable
    {
        readonly TcpClient tcp;
        readonly BinaryReader reader;
        public readonly uint Id;

        public OtherPlayer(GameServer server, int serverId, string name)
        {
            // The register reply is comma-separated: field 1 is the account id, and field 3 is
            // sent back in both game requests below.
            string[] login = new HttpClient().GetStringAsync(server.LoginUrl + "account/regist?username=" + name + "&password=pw").Result.Split(',');
            uint account = uint.Parse(login[1]);
            // The receive timeout makes a missing message fail the test instead of hanging it.
            tcp = new TcpClient("127.0.0.1", server.TcpPort) { ReceiveTimeout = 10000 };
            reader = new BinaryReader(tcp.GetStream());
            // 1107 then 1105, each answered by 1108 and 1106, must run in this order before the
            // game sends its entry message 10000.
            Send(1107, b => { b.WriteUInt32(account); b.WriteStringByInt16(login[3]); b.WriteStringByInt16(name); b.WriteInt32(0); b.WriteInt32(serverId); });
            Read(1108);
            Send(1105, b => { b.WriteUInt32(account); b.WriteStringByInt16(login[3]); b.WriteInt32(0); b.WriteInt32(serverId); b.WriteByte(0); });
            Read(1106);
            ByteBuffer entry = Read(10000);
            byte count;
            ushort snapshot;
            // Message 10000 begins with a count byte and the id of its first inner message.
            entry.ReadByte(out count);
            entry.ReadUInt16(out snapshot);   // 1102, whose first field is the id
            entry.ReadUInt32(out Id);
        }

        public void Send(ushort id, Action<ByteBuffer> write)
        {
            ByteBuffer body = new ByteBuffer();
            write(body);
            byte[] bytes = body.ToArray();
            BinaryWriter w = new BinaryWriter(tcp.GetStream());
            // The frame's length counts the 2-byte id plus the body: a 10-byte body gives 12, and
            // Read takes length minus 2 bytes after the id.
            w.Write((ushort)(bytes.Length + 2));
            w.Write(id);
            w.Write(bytes);
        }

        /// <summary>The next message, which must have this id.</summary>
        public ByteBuffer Read(ushort id)
        {
            int length = reader.ReadUInt16();
            // A message with another id fails here, so the reader must take messages in the order
            // the server sends them.
            Assert.Equal(id, reader.ReadUInt16());
            return new ByteBuffer(reader.ReadBytes(length - 2));
        }

        public void Dispose() { tcp.Close(); }
    }
}
