// Stand-in for the game's servers: the settings' requests, as SystemOptionAction reads the replies.
// 3401 a gift code (the LanGang user name after it is not needed): 3402 result 0 no such code,
// 2 the code is used, 3 the role has had a gift of its batch, 1 given, then 3406 its rewards.
// 3403 the exchange state: 3404 1 open. 3405 the inviter's role id: 3406 the invite's reward
// (Diamond x100) once a role, for a role that exists and is not its own, else no rewards. 3481 the
// role's GM questions: 3482 how many it asked today, the count, then each question; the replies
// count as read. 3483 a question: 3484 how many it asked today. 3485 the reply state: 3486 1 when
// a reply is not read yet. 3411 a comment or fans prompt, recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using Util;

public partial class GameServer
{
    class GiftCode
    {
        public string Batch;
        public (byte type, ushort id, int count)[] Rewards;
        public bool Used;
    }

    class GmQuestion
    {
        public int Id;
        public byte Type, Status;   // status 1: the GM has replied
        public string Title, Text, Reply = string.Empty;
        public DateTime Asked;
        public bool Read = true;
    }

    public bool GiftExchangeOpen = true;
    readonly Dictionary<string, GiftCode> giftCodes = new Dictionary<string, GiftCode>();
    readonly HashSet<(uint role, string batch)> giftsHad = new HashSet<(uint role, string batch)>();
    readonly HashSet<uint> invited = new HashSet<uint>();   // roles that had the invite's reward
    readonly Dictionary<uint, List<GmQuestion>> gmQuestions = new Dictionary<uint, List<GmQuestion>>();
    readonly Dictionary<uint, List<byte>> shopComments = new Dictionary<uint, List<byte>>();
    int nextQuestion = 1;

    bool HandleOptions(Conn c, Role p, ushort id, ByteBuffer b)
    {
        List<GmQuestion> asked = Questions(p.Id);
        switch (id)
        {
            case 3401:
                string code;
                b.ReadStringByInt16(out code);
                GiftCode gift;
                byte result = !giftCodes.TryGetValue(code, out gift) ? (byte)0 : gift.Used ? (byte)2 : giftsHad.Contains((p.Id, gift.Batch)) ? (byte)3 : (byte)1;
                Send(c, 3402, new[] { result });
                if (result != 1) return true;
                gift.Used = true;
                giftsHad.Add((p.Id, gift.Batch));
                Send(c, 3406, W(w =>
                {
                    w.Write((byte)gift.Rewards.Length);
                    foreach (var r in gift.Rewards) { w.Write(r.type); w.Write(r.id); w.Write(r.count); }
                }));
                return true;
            case 3405:
                int inviter;
                b.ReadInt32(out inviter);
                bool rewarded = inviter != p.Id && RoleById(inviter.ToString()) != null && invited.Add(p.Id);
                Send(c, 3406, rewarded ? W(w => { w.Write((byte)1); w.Write((byte)1); w.Write((ushort)Currency.CURRENCY_TYPE.DIAMOND); w.Write(100); }) : new byte[] { 0 });
                return true;
            case 3403: Send(c, 3404, new[] { GiftExchangeOpen ? (byte)1 : (byte)0 }); return true;
            case 3481:
                Send(c, 3482, W(w =>
                {
                    w.Write(AskedToday(asked));
                    w.Write((byte)asked.Count);
                    for (int i = 0; i < asked.Count; i++)
                    {
                        GmQuestion q = asked[i];
                        w.Write(q.Id); w.Write(q.Status); w.Write((byte)(i + 1)); w.Write(q.Type);
                        Str(w, q.Title); Str(w, q.Text); Str(w, q.Reply);
                        q.Read = true;
                    }
                }));
                return true;
            case 3483:
                GmQuestion question = new GmQuestion { Id = nextQuestion++, Asked = DateTime.Today };
                b.ReadByte(out question.Type);
                b.ReadStringByInt16(out question.Title);
                b.ReadStringByInt16(out question.Text);
                asked.Add(question);
                Send(c, 3484, new[] { AskedToday(asked) });
                return true;
            case 3485: Send(c, 3486, new[] { asked.Any(q => !q.Read) ? (byte)1 : (byte)0 }); return true;
            case 3411:
                byte kind;
                b.ReadByte(out kind);
                if (!shopComments.ContainsKey(p.Id)) shopComments[p.Id] = new List<byte>();
                shopComments[p.Id].Add(kind);
                Log("3411: role " + p.Id + " was shown prompt " + kind);
                return true;
        }
        return false;
    }

    List<GmQuestion> Questions(uint role)
    {
        List<GmQuestion> asked;
        if (!gmQuestions.TryGetValue(role, out asked)) gmQuestions[role] = asked = new List<GmQuestion>();
        return asked;
    }

    static byte AskedToday(List<GmQuestion> asked)
    {
        return (byte)asked.Count(q => q.Asked == DateTime.Today);
    }

    /// <summary>A gift code of the batch; one role gets one gift of a batch, and a code is used once.</summary>
    public void AddGiftCode(string code, string batch, params (byte type, ushort id, int count)[] rewards)
    {
        lock (gate) giftCodes[code] = new GiftCode { Batch = batch, Rewards = rewards };
    }

    /// <summary>Another player's role on the server; its id.</summary>
    public uint AddRole(int server, string name)
    {
        lock (gate)
        {
            Account a = NewAccount(name, null);
            return (roles[(server, a.Id)] = new Role { Id = nextRole++, Account = a.Id, Name = name }).Id;
        }
    }

    /// <summary>The GM replies to the role's question with this title.</summary>
    public void ReplyGm(uint role, string title, string reply)
    {
        lock (gate)
        {
            GmQuestion q = Questions(role).First(x => x.Title == title);
            q.Reply = reply;
            q.Status = 1;
            q.Read = false;
        }
    }

    /// <summary>The prompts (1 comment, 2 fans) the role was shown, in order.</summary>
    public List<byte> ShopComments(uint role)
    {
        lock (gate) return shopComments.TryGetValue(role, out List<byte> kinds) ? kinds.ToList() : new List<byte>();
    }
}
