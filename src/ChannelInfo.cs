/*
 * Plain record for one distribution channel, found by label or id; an unset area defaults to
 * China.
 */
using UnityEngine;

public class ChannelInfo {
    public int id;
    public string name;
    public string channelLabel;
    public string channelCode = string.Empty;
    public string shopUrl = string.Empty;
    public AreaType areaType = AreaType.China;
}
