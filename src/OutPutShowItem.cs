/*
 * Fills one output row for a mine building with its currency sprite and formatted added output.
 * When the building state is CLOSED, the count text is replaced by a red-tagged message.
 */
using UnityEngine;
using Util;
public class OutPutShowItem : MonoBehaviour {
    public UISprite currencyType;
    public UILabel label_count;
    public AbsMineConstruction building;
	public void SetValue(AbsMineConstruction t_data)
    {
        this.building = t_data;
        currencyType.spriteName = building.GetSpriteName();
        label_count.text = Currency.ToChineseK(building.GetAddOutPut()) + Config.ConfigString[31];
        // This check runs after the output text is written, so a closed building overwrites that
        // text.
        if (t_data.GetBuildingState() == BuildingState.CLOSED)
        {
            label_count.text = "[FF0000]" + Config.ConfigString[1189];
        }
    }
}
