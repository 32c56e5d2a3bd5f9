using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The channel table from Data/channel: each channel's id, label, code and area.
/// </summary>
public class PlayerPool : IDatabase
{
    static List<ChannelInfo> channelList = new List<ChannelInfo>();

    public override IEnumerator Read()
    {
        channelList.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new ChannelInfo(), "Data/channel"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            channelList.Add((ChannelInfo)obj);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static ChannelInfo GetChannelInfo(string channelLabel)
    {
        return channelList.Find(info => info.channelLabel == channelLabel);
    }

    /// <summary>
    /// The id is the channel id followed by the channel's code, if it has one.
    /// </summary>
    public static ChannelInfo GetChannelInfoById(string id)
    {
        return channelList.Find(info => info.id + info.channelCode == id);
    }
}
