/*
 * Holds a chat channel button. Assigning m_Target points both the stored target and the
 * UIButtonMessage at the same GameObject.
 */
using UnityEngine;

public class ChatChannelItem : MonoBehaviour {
    private const string SelectAll = "anniu5_03";
    private const string UnselectAll = "aniu5_01";

    public UIButtonMessage buttonmsg;

    private GameObject target;

    private ChatPool.e_ChannelStyle channelstyle;
    #region 属性
    public ChatPool.e_ChannelStyle m_style
    {
        get { return channelstyle; }
    }

    public GameObject m_Target
    {
        set
        {
            target = value;
            buttonmsg.target = value;
        }
    }  
    #endregion
}
