using UnityEngine;

/// <summary>
/// One post of a ship's cabin: locked, empty, or the sailor serving on it; its buttons show when
/// it is the post clicked, and a click lists the sailors for the post.
/// </summary>
public class SailorPostItem : MonoBehaviour
{
    public UILabel labName;
    public GameObject emptyObj;
    public GameObject lockObj;
    public GameObject buttons;

    public SailorType sailorType;
    public SailorPostType sailorPostType;
    public bool isOpen;
    public SailorData data;

    public void SetSailorTypeAndState(SailorType type, bool open)
    {
        sailorType = type;
        isOpen = open;
        NGUITools.SetActive(lockObj, !open);
    }

    public void SetItemValue(SailorData sailorData)
    {
        data = sailorData;
        labName.text = data != null ? data.sailorInfo.name : string.Empty;
        NGUITools.SetActive(emptyObj, isOpen && data == null);
    }

    public void ResetButtons(GameObject button)
    {
        NGUITools.SetActive(buttons, button == gameObject);
    }

    void OnClick()
    {
        ShipHousePanel.instance.inPositionSailorItemGroup.ResetSailorButtons(gameObject);
        NGUITools.SetActive(ShipHousePanel.instance.allSailorsItemGroup.gameObject, true);
        ShipHousePanel.instance.allSailorsItemGroup.SetChooseSailorPostType(sailorType, sailorPostType);
    }
}
