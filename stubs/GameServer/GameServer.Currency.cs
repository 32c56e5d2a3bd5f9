// Stand-in for the game's servers: the currencies' requests. Energy recovers a point every
// EnergyRecoverSeconds, counted from the player's first recovery request; 1201 is answered by
// 1202 with the seconds left to the next point (Int32). 1301, diamonds for energy, is counted.
using System;
using System.Collections.Generic;
using Util;

public partial class GameServer
{
    public int EnergyRecoverSeconds = 300;
    readonly Dictionary<uint, long> energySince = new Dictionary<uint, long>();
    readonly Dictionary<uint, int> energyBuys = new Dictionary<uint, int>();

    bool HandleCurrency(Conn c, Role p, ushort id, ByteBuffer b)
    {
        switch (id)
        {
            case 1201:
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                long since;
                if (!energySince.TryGetValue(p.Id, out since)) energySince[p.Id] = since = now;
                int left = EnergyRecoverSeconds - (int)((now - since) % EnergyRecoverSeconds);
                Send(c, 1202, W(w => w.Write(left)));
                return true;
            case 1301:
                int buys;
                energyBuys.TryGetValue(p.Id, out buys);
                energyBuys[p.Id] = buys + 1;
                Log("1301: role " + p.Id + " asks to buy energy");
                return true;
        }
        return false;
    }

    /// <summary>How many times the role has asked to buy energy with diamonds.</summary>
    public int EnergyBuys(uint roleId)
    {
        lock (gate)
        {
            int buys;
            energyBuys.TryGetValue(roleId, out buys);
            return buys;
        }
    }
}
