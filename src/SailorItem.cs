using UnityEngine;

/// <summary>
/// One sailor of the sailors list: its name and level; in fire mode a mark shows when
/// it is checked for dismissal.
/// </summary>
public class SailorItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labLv;
    public GameObject checkObj;

    public bool isNeedFire = false;

    public void SetItemValue(SailorData data)
    {
        labName.text = data.sailorInfo.name;
        labLv.text = "Lv." + data.currentLv;
        SailorController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        NGUITools.SetActive(checkObj, isNeedFire && controller.GetCheckedSailorDataList().Contains(data));
    }
}
