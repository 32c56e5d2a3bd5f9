/*
 * Holds the client's fixed settings: interface paths appended to the login server's base address,
 * Resources paths of UI prefabs and icon folders, the texts loaded by id, and helpers for NGUI
 * colour markup. Only LoginServerURL and ConfigString are writable static fields; everything else
 * is a constant.
 */
using System.Collections.Generic;

/// <summary>
/// Addresses of the login server and its interfaces, panel names, and the configured texts.
/// </summary>
public class Config
{
    // Login server (the servers stand-in on this machine)
    public static string LoginServerURL = "http://127.0.0.1:8650/";
    /// <summary>
    /// These paths are relative to LoginServerURL, which ends in a slash. They join it by plain
    /// concatenation, as GameManager.GetAnnounce does with AnnounceInterface.
    /// </summary>
    public const string LoginInterface = "account/login";
    public const string RegistInterface = "account/regist";
    public const string GetServerList = "server/list";
    public const string GetLogicPlayer = "server/logicplayer";
    public const string SetPlayerSexInterface = "account/sex";
    public const string SetPlayerAreaInterface = "account/area";
    public const string ChangeUserPassword = "account/password";
    public const string HandleDelete = "account/delete";
    public const string RegistSJInterface = "sj/regist";
    public const string LoginInterfaceSJ = "sj/login";
    public const string ChangeUserPasswordSJ = "sj/password";
    public const string LoginInterfaceFBSJ = "sj/facebook";
    public const string LoginInterfaceHuawei = "huawei/login";
    public const string LoginInterfaceOppo = "oppo/login";
    public const string LoginInterface360 = "360/login";
    public const string LoginInterfaceBD = "bd/login";
    public const string LoginInterfaceMi = "mi/login";
    public const string LoginInterfaceVivo = "vivo/login";
    public const string loginInterfaceEFun = "efun/login";
    public const string LoginInterfaceYouLong = "youlong/login";
    public const string LoginInterfaceKuaiYong = "kuaiyong/login";
    public const string LoginInterfaceM4399 = "m4399/login";
    public const string LoginInterfaceKugou = "kugou/login";
    public const string LoginInterfaceTencent = "tencent/login";
    public const string LoginInterfaceUC = "uc/login";
    public const string LoginInterfaceCyreVo = "cyrevo/login";
    public const string LoginInterfaceFB = "facebook/login";
    public const string LoginInterfaceMoYouYou = "moyouyou/login";
    public const string LoginInterfaceVK = "vk/login";
    public const string LoginInterfaceUcube = "ucube/login";
    public const string AnnounceInterface = "announce";
    public const string PayOrderInterface = "pay/order";
    public const string PayVerifyInterface = "pay/verify";
    public const string TencentTokenInterface = "tencent/token";
    public const string OpenXLivePayInterface = "openxlive/pay";

    // Panels, named after their scripts
    public const string StartPanel = "Prefabs/UI/StartPanel";
    /// <summary>
    /// A panel path is both what is loaded and the key the panel is found by: GameManager shows
    /// StartPanel by this string and gets it back with GetPanel using the same string.
    /// </summary>
    public const string LoginPanel = "Prefabs/UI/LoginPanel";
    // The server is chosen on the start panel.
    public const string ServersPanel = "Prefabs/UI/StartPanel";
    public const string RegisterPanel = "Prefabs/UI/RegisterPanel";
    public const string CreateRolePanel = "Prefabs/UI/CreateRolePanel";
    public const string PlayerIconItem = "Prefabs/UI/PlayerIconItem";
    public const string BattleReportPanel = "Prefabs/UI/BattleReportPanel";
    public const string MopUpResultPanel = "Prefabs/UI/MopUpResultPanel";
    public const string GuanKaNoteItem = "Prefabs/UI/GuanKaNoteItem";
    public const string ManageSailorsGroup = "Prefabs/UI/ManageSailorsGroup";
    public const string SailorItem = "Prefabs/UI/SailorItem";
    public const string ShiphouseSailorItem = "Prefabs/UI/ShiphouseSailorItem";
    public const string ChongZhiPanel = "Prefabs/UI/ChongZhiPanel";
    public const string ChongZhiItem = "Prefabs/UI/ChongZhiItem";
    public const string RewardItem = "Prefabs/UI/RewardItem";

    // Icon folders under Resources/Icon
    public const string PlayerIconPath = "PlayerIcon/";
    /// <summary>
    /// Folder paths end in a slash, so an icon or language name can be appended directly.
    /// </summary>
    public const string ChongZhiIconPath = "ChongZhiIcon/";
    public const string RussBdingTip = "Prefabs/UI/RussBdingTip";
    public const string LanguageItem = "Prefabs/UI/LanguageItem";
    public const string LanguagePath = "Language/";
    public const string GmOnlinePanel = "Prefabs/UI/GmOnlinePanel";

    // The game's pages the settings open
    public const string CommentURL = "https://play.google.com/store/apps/details?id=com.example.game";
    public const string FacebookFansURL = "https://www.facebook.com/example_page";

    // Seconds a floating tip stays
    public const float Float_Tip_Lasts_Time = 2f;

    public const string ChatPanel = "Prefabs/UI/ChatPanel";

    // List items, and pictures under Resources/Icon
    public const string ComponentItemPath = "Prefabs/Component/";
    /// <summary>
    /// Unlike ChatLineItem, this holds only a name. Prefixed with ComponentItemPath it gives
    /// Prefabs/Component/WordLabelItem.
    /// </summary>
    public const string WordLabelItem = "WordLabelItem";
    public const string ChatLineItem = "Prefabs/Component/ChatLineItem";

    // How many accounts the login keeps
    public const int SaveUserCount = 5;

    // Texts by id, read from Resources/Data/ConfigString
    public static Dictionary<int, string> ConfigString = new Dictionary<int, string>();

    // Text colours of NGUI's markup
    public enum e_color
    {
        /// <summary>
        /// The order of the members is the index into colorCodes, so a new colour must go at the
        /// same position in both.
        /// </summary>
        red,
        blue,
        white,
        purple,
        yellow,
        Orange,
    }

    /// <summary>
    /// One hex RGB code per e_color member, in declaration order. Six codes match the six members,
    /// so casting a member to int gives its code's index.
    /// </summary>
    static readonly string[] colorCodes = { "FF0000", "00BFFF", "FFFFFF", "CC66FF", "FFFF00", "FF8000" };

    /// <summary>
    /// The text in the colour, for example "[FF0000]text[-]".
    /// </summary>
    public static string GetStringWhithColor(string content, e_color color)
    {
        // For example, ("Hi", e_color.blue) gives "[00BFFF]Hi[-]", where "[-]" ends the colour. A
        // value cast to e_color outside 0 to 5 throws IndexOutOfRangeException.
        return "[" + colorCodes[(int)color] + "]" + content + "[-]";
    }

    /// <summary>
    /// The channel's name: texts 2 to 6 for All, World, Team, Guild and Private.
    /// </summary>
    public static string GetChannelNameWithStyle(ChatPool.e_ChannelStyle style)
    {
        // Style value 0 reads ConfigString[2]. The indexer throws KeyNotFoundException if that id
        // is absent, for example before the texts are filled in.
        return ConfigString[2 + (int)style];
    }
}
