/*
 * Fills the icon grid from IconPool and marks the icon the player has chosen. Init must run before
 * Show. Show sets curSelectIcon to the player's icon and binds one pooled item per icon. Refresh
 * then marks the item whose index equals curSelectIcon and unmarks the others.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The icon choice of the player's detail: one item per icon, the chosen one marked.
/// </summary>
public class ChangePlayerIcon : MonoBehaviour
{
    public UIGrid grid;

    public int curSelectIcon;

    private UIItemListPool iconPool = new UIItemListPool();

    public void Init()
    {
        iconPool.Init(Config.PlayerIconItem, 0, grid.gameObject);
    }

    public void Show()
    {
        curSelectIcon = GameManager.GetInstance().GetPlayer().iconId;
        List<IconData> iconList = IconPool.GetIconList();
        // The pool is asked for as many items as there are icons, so items[i] lines up with
        // iconList[i].
        List<GameObject> items = iconPool.Refresh(iconList.Count);
        for (int i = 0; i < iconList.Count; i++)
        {
            items[i].GetComponent<PlayerIconItem>().SetItem(iconList[i], this);
        }
        grid.Reposition();
    }

    public void Refresh()
    {
        foreach (GameObject item in iconPool.GetItemList())
        {
            PlayerIconItem iconItem = item.GetComponent<PlayerIconItem>();
            if (iconItem.index == curSelectIcon)
            {
                iconItem.ShowSelectObj();
            }
            else
            {
                iconItem.HideSelectObj();
            }
        }
    }
}
