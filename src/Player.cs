/*
 * Holds the logged-in player's values as the server sent them, along with a table of handlers
 * keyed by their HandlerType. Init empties the table and creates the handlers in a fixed order.
 * Each one is registered and then initialised with this player, so any handler's Init runs before
 * the handlers after it exist. GetHandler returns null for a type that has no handler, and
 * GetOpenFunctionState treats a function the server has not sent as closed.
 */
using System.Collections.Generic;

/// <summary>
/// The logged-in player: what the server sent of it, and its handlers, one per HandlerType.
/// </summary>
public class Player
{
    public uint id;
    public string name = string.Empty;
    public int Account;
    public int exp;
    public byte level;
    public int Feat;
    public long LastTime;
    public SchoolType school;
    public int Diamond;
    public int gold;
    public int Iron;
    public int Oil;
    public int ColorMetal;
    public int PartsSpare;
    public int Score;
    public int Energy;
    public int fuel;
    public int prestige;
    public byte iconId;
    public string icon = string.Empty;
    public int pvpPoint;
    public int guildPoint;
    public int captainPoint;
    public int FriendPoint;
    public int SailorSoul;
    public byte MaxLv;
    public byte playerMilitaryRank;
    public byte vipLevel;
    public int vipExp;
    public string unionName = string.Empty;
    public int title;
    public byte LastLv;
    public int LastExp;
    public int exp_max;
    public int fightPower;
    public int MaxEnergy;
    public Dictionary<FunctionShieldType, FunctionShieldInfo> functionShieldDic = new Dictionary<FunctionShieldType, FunctionShieldInfo>();

    /// <summary>
    /// One handler per type; a later handler of the same type replaces the earlier one through the
    /// indexer instead of throwing.
    /// </summary>
    private Dictionary<HandlerType, IHandler> handlers = new Dictionary<HandlerType, IHandler>();

    /// <summary>
    /// Creates the handlers and lets each one start.
    /// </summary>
    public void Init()
    {
        // Clearing lets Init run again with fresh handlers instead of keeping the old ones.
        handlers.Clear();
        AddHandler(new ChongZhiController());
        AddHandler(new VipController());
        AddHandler(new CurrencyController());
        AddHandler(new MilitaryRankController());
        AddHandler(new ConstructionController());
        AddHandler(new BackpackController());
        AddHandler(new ChatController());
        AddHandler(new FriendController());
        AddHandler(new GuildController());
        AddHandler(new BattleController());
        AddHandler(new WarshipController());
        AddHandler(new OfficerHandler());
        AddHandler(new GuankaController());
        AddHandler(new SailorController());
        AddHandler(new GuideController());
        AddHandler(new SchoolHandler());
        AddHandler(new ShipHouseController());
        AddHandler(new GmOnLineContoller());
        AddHandler(new ActivityController());
    }

    private void AddHandler(IHandler handler)
    {
        handlers[handler.GetHandlerType()] = handler;
        // Registered before its Init runs, so the handler can already be found through GetHandler
        // during its own Init.
        handler.Init(this);
    }

    public IHandler GetHandler(HandlerType type)
    {
        IHandler handler;
        // An unregistered type leaves handler null, and null is returned.
        handlers.TryGetValue(type, out handler);
        return handler;
    }

    /// <summary>
    /// The server's switch for the function; one it has not sent is closed.
    /// </summary>
    public FunctionShieldState GetOpenFunctionState(FunctionShieldType type)
    {
        FunctionShieldInfo info;
        if (functionShieldDic.TryGetValue(type, out info))
        {
            return info.state;
        }
        // With no entry for the type, the function counts as closed.
        return FunctionShieldState.Close;
    }

    public string ToChineseK(int value)
    {
        // Passes the value straight to Currency.ToChineseK; none of the player's fields are used.
        return Currency.ToChineseK(value);
    }

    /// <summary>
    /// Keeps the level and exp from before a change.
    /// </summary>
    public void SetLastLvAndExp(byte lv, int lastExp)
    {
        LastLv = lv;
        LastExp = lastExp;
    }
}
