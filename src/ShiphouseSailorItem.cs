using UnityEngine;

/// <summary>
/// One sailor of the ship house's list: its name, level and whether it is in office; a click
/// selects it.
/// </summary>
public class ShiphouseSailorItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labLv;
    public GameObject inOfficeObj;
    public GameObject buttonShangRen;

    private SailorData data;

    public void SetItemValue(SailorData sailorData)
    {
        data = sailorData;
        labName.text = data.sailorInfo.name;
        labLv.text = "Lv." + data.currentLv;
        NGUITools.SetActive(inOfficeObj, data.shipId != 0);
    }

    void OnClick()
    {
        SailorController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        controller.currentSelectSailor = data;
    }
}
