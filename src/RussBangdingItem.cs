using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Russian account's bindings in the settings: a mark for each of Facebook, VK and Ucube
/// that the account is bound to.
/// </summary>
public class RussBangdingItem : MonoBehaviour
{
    public GameObject fbBound;
    public GameObject vkBound;
    public GameObject ucubeBound;

    public void Refresh()
    {
        List<int> bound = AccountControl.GetInstance().BdingChannel;
        fbBound.SetActive(bound.Contains((int)ChannelType.Android_FaceBook));
        vkBound.SetActive(bound.Contains((int)ChannelType.Android_VK));
        ucubeBound.SetActive(bound.Contains((int)ChannelType.Android_Ucube));
    }
}
