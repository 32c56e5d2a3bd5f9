using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ship house: the sailors in position on the chosen ship and the sailors to assign to a post,
/// and the buttons the guide points at, by guide step.
/// </summary>
public class ShipHousePanel : BasePanel
{
    public static ShipHousePanel instance;

    public Dictionary<int, GameObject> GuideBtn_list = new Dictionary<int, GameObject>();

    public InPositionSailorItemGroup inPositionSailorItemGroup;
    public AllSailorsItemGroup allSailorsItemGroup;

    public override IEnumerator Init()
    {
        instance = this;
        inPositionSailorItemGroup.Init();
        allSailorsItemGroup.Init();
        NGUITools.SetActive(allSailorsItemGroup.gameObject, false);
        return base.Init();
    }

    public override void Refresh()
    {
        inPositionSailorItemGroup.Refresh();
        if (allSailorsItemGroup.gameObject.activeSelf)
        {
            allSailorsItemGroup.Refresh();
        }
    }
}
