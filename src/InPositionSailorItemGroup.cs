/*
 * Fills the fixed gunner and seaman post slots for the ship currently selected in
 * ShipHouseController. For each cabin, slot i gets its sailor type and the cabin's position state
 * at index i. It then gets the cabin's i-th sailor, or null when the cabin holds fewer sailors
 * than there are slots. ResetSailorButtons passes one button to every slot of both lists, gunners
 * first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 在职船员组
/// </summary>
public class InPositionSailorItemGroup : MonoBehaviour
{

    /// <summary>
    /// Refresh indexes each cabin's GetPositionStateList() by slot index, so that list needs at
    /// least as many entries as these slot lists.
    /// </summary>
    public List<SailorPostItem> seamanPostItemList;
    public List<SailorPostItem> gunnerPostItemList;

    public UIGrid grid;


    public void Init()
    {
    }


    public void Refresh()
    {
        // The grid is repositioned before the null check, so it still happens when no ship is
        // selected, and the slots then keep their old values.
        grid.Reposition();

        // 船只指向当前选中的船只
        AbsWarship warship = shipHouseController.curSelectShip;
        if (warship == null)
        {
            return;
        }
        // 炮手
        if (warship.gunnerCabin != null)
        {
            // 上船炮手列表
            List<SailorData> gunnerList = warship.gunnerCabin.GetSailorList();
            
            // 遍历所有炮手按钮
            for (int i = 0; i < gunnerPostItemList.Count; i++)
            {
                // 设置每个炮手物品类型以及位置
                gunnerPostItemList[i].SetSailorTypeAndState(SailorType.GUNNER, warship.gunnerCabin.GetPositionStateList()[i]);
                // For example, with 3 gunners and 5 slots, slots 0 to 2 show sailors and slots 3
                // and 4 are cleared with null.
                if (i < gunnerList.Count)
                {
                    // 设置上船炮手数据
                    gunnerPostItemList[i].SetItemValue(gunnerList[i]);
                }
                else
                {
                    gunnerPostItemList[i].SetItemValue(null);
                }
            }
        }
        else
        {
            // A missing cabin only logs an error and leaves its slots unchanged, while the other
            // cabin is still filled.
            UnityEngine.Debug.LogError("warship.gunnerCabin is null");
        }

        // 水手
        if (warship.seamanCabin != null)
        {
            // 船上水手列表
            List<SailorData> seamanList = warship.seamanCabin.GetSailorList();
            // 遍历所有船员卡牌 （物体槽）
            for (int i = 0; i < seamanPostItemList.Count; i++)
            {
                // 设置卡牌的物体类型分槽 以及 是否上船
                seamanPostItemList[i].SetSailorTypeAndState(SailorType.SEAMAN, warship.seamanCabin.GetPositionStateList()[i]);
                if (i < seamanList.Count)
                {
                    // 设置在岗船员列表数据 船员物体组
                    seamanPostItemList[i].SetItemValue(seamanList[i]);
                }
                else
                {
                    // 否则设置为空
                    seamanPostItemList[i].SetItemValue(null);
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("warship.seamanCabin is null");
        }
    }


    public void ResetSailorButtons(GameObject button)
    {
        for (int i = 0; i < gunnerPostItemList.Count; i++)
        {
            // 遍历所有炮手物体组，重置按钮
            this.gunnerPostItemList[i].ResetButtons(button);
        }
        for (int i = 0; i < seamanPostItemList.Count; i++)
        {
            // 遍历所有船员物体组，重置按钮
            this.seamanPostItemList[i].ResetButtons(button);
        }
    }
    SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }

    ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
}
