/*
 * Starts picture shares for game events. Each public Share_ method looks up that event's ShareInfo
 * in SharePool, may fill its description with an extra value through TipInfo.ReplaceWildcard, and
 * passes the channel, the text and an id to RussSdk.SharePicture. CanShare and CanInvite tell
 * callers which channels support these actions. It is created lazily as a plain singleton with no
 * state of its own.
 */
using UnityEngine;

/// <summary>
/// Every share shows a loading screen first; MilaNorCallbackMessage.OnSharePicture closes it when
/// the share finishes.
/// </summary>
public class ShareManager
{
    private static ShareManager instance = null;

    public static ShareManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ShareManager();
        }
        return instance;
    }

    /// <summary>
    /// 竞技场分享
    /// </summary>
    /// <param name="type">渠道</param>
    /// <param name="extra">额外字段</param>
    public void Share_ArenaFight(ChannelType type, string extra)
    {
        // Loading starts before the lookup, so a missing ShareInfo (GetInfo returns null) throws
        // on info.describe while the loading screen is already showing.
        LoadingControl.GetInstance().StartLoading();
        ShareInfo info = SharePool.GetInfo(ShareType.ArenaFight);
        string des = TipInfo.ReplaceWildcard(info.describe, extra); 
        // Id 2 is passed through RussSdk to the channel's share call; across these methods the ids
        // used are 0, 1, 2 and 3.
        RussSdk.SharePicture(type, des, 2);
    }

    /// <summary>
    /// 免费船分享
    /// </summary>
    /// <param name="type">渠道</param>
    /// <param name="extra">额外字段</param>
    public void Share_NewCaptain(ChannelType type, string extra)
    {
        LoadingControl.GetInstance().StartLoading();
        ShareInfo info = SharePool.GetInfo(ShareType.GetNewCaptain);
        string des = TipInfo.ReplaceWildcard(info.describe, extra); 
        // Id 3; this is the only method that uses it.
        RussSdk.SharePicture(type, des, 3);
    }

    /// <summary>
    /// 抓船分享
    /// </summary>
    /// <param name="type">渠道</param>
    /// <param name="extra">额外字段</param>
    public void Share_CatchShip(ChannelType type, string extra)
    {
        LoadingControl.GetInstance().StartLoading();
        ShareInfo info = SharePool.GetInfo(ShareType.CatchShip);
        string des = TipInfo.ReplaceWildcard(info.describe, extra); 
        RussSdk.SharePicture(type, des, 0);
    }

    /// <summary>
    /// 普通关卡分享
    /// </summary>
    /// <param name="type">渠道</param>
    /// <param name="extra">额外字段</param>
    public void Share_NarmalGuanka(ChannelType type, string extra)
    {
        LoadingControl.GetInstance().StartLoading();
        ShareInfo info = SharePool.GetInfo(ShareType.NarmalGuanka);
        string des = TipInfo.ReplaceWildcard(info.describe, extra); 
        // Id 1 here; the catch-ship, drinking, hard-stage and guild shares all send 0.
        RussSdk.SharePicture(type, des, 1);
    }

    /// <summary>
    /// 吃酒分享
    /// </summary>
    /// <param name="type">渠道</param>
    /// <param name="extra">额外字段</param>
    public void Share_Drinking(ChannelType type, string extra)
    {
        LoadingControl.GetInstance().StartLoading();
        ShareInfo info = SharePool.GetInfo(ShareType.Drinking);
        string des = TipInfo.ReplaceWildcard(info.describe, extra); 
        RussSdk.SharePicture(type, des, 0);
    }

    /// <summary>
    /// 困难关卡分享
    /// </summary>
    /// <param name="type">渠道</param>
    /// <param name="extra">额外字段</param>
    public void Share_HardGuanka(ChannelType type, string extra)
    {
        LoadingControl.GetInstance().StartLoading();

        ShareInfo info = SharePool.GetInfo(ShareType.HardGuanka);
        string des = TipInfo.ReplaceWildcard(info.describe, extra); 
        RussSdk.SharePicture(type, des, 0);
    }

    /// <summary>
    /// 军团战获胜分享
    /// </summary>
    /// <param name="type">渠道</param>
    /// <param name="extra">额外字段</param>
    public void Share_GuildWar3(ChannelType type, string extra)
    {
        LoadingControl.GetInstance().StartLoading();
        ShareInfo info = SharePool.GetInfo(ShareType.GuildWar3);
        string des = TipInfo.ReplaceWildcard(info.describe, extra);
        RussSdk.SharePicture(type, des, 0);
    }

    /// <summary>
    /// 找到军团分享
    /// </summary>
    /// <param name="type">渠道</param>
    public void Share_GuildWar4(ChannelType type)
    {
        LoadingControl.GetInstance().StartLoading();
        ShareInfo info = SharePool.GetInfo(ShareType.GuildWar4);
        // No extra value, so the description from the table is sent unchanged.
        RussSdk.SharePicture(type, info.describe, 0);
    }

    /// <summary>
    /// 分享转盘彩蛋
    /// </summary>
    /// <param name="type"></param>
    public void Share_Turntable(ChannelType type)
    {
        LoadingControl.GetInstance().StartLoading();
        ShareInfo info = SharePool.GetInfo(ShareType.Turntable);
        
        // Sent without wildcard substitution, like GuildWar4 and MilitaryRank.
        RussSdk.SharePicture(type, info.describe, 0);
    }

    /// <summary>
    /// 分享军衔
    /// </summary>
    /// <param name="type"></param>
    public void Share_MilitaryRank(ChannelType type)
    {
        LoadingControl.GetInstance().StartLoading();
        ShareInfo info = SharePool.GetInfo(ShareType.MilitaryRank);

        RussSdk.SharePicture(type, info.describe, 0);
    }

    /// <summary>
    /// Invite also allows Android_DraviTraFB, but sharing does not.
    /// </summary>
    public bool CanInvite()
    {
        if (AccountControl.Channel == ChannelType.Android_FaceBook || AccountControl.Channel == ChannelType.Android_VK || AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            return true;
        }

        return false;
    }

    public bool CanShare()
    {
        // These are exactly the two channels for which RussSdk.SharePicture starts a capture.
        if (AccountControl.Channel == ChannelType.Android_FaceBook || AccountControl.Channel == ChannelType.Android_VK)
        {
            return true;
        }
    
        return false;
    }
}
