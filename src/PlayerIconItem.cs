/*
 * Represents one entry in the icon picker. SetItem stores the icon id and its owning
 * ChangePlayerIcon, so it must run before Select. Select records the index, sends the save request
 * and refreshes the owner.
 */
using UnityEngine;

public class PlayerIconItem : MonoBehaviour
{
    public int index;
    public UIIcon icon;
    public GameObject selectObj;

    private ChangePlayerIcon changePlayerIcon;
    public void SetItem(IconData icondata,ChangePlayerIcon tChangePlayerIcon)
    {
        index = icondata.id;
        // For example, id 5 loads the path PlayerIconPath + "icon5".
        icon.SetIcon(Config.PlayerIconPath + "icon" + icondata.id,-1,-1,-1,-1,-1);
        this.changePlayerIcon = tChangePlayerIcon;
    }

    public void Select()
    {
        changePlayerIcon.curSelectIcon = index;
        PlayerAction.GetInstance().ApplySavePlayerIcon((byte)changePlayerIcon.curSelectIcon);
        changePlayerIcon.Refresh();
    }
    public void ShowSelectObj()
    {
        NGUITools.SetActive(selectObj, true);
    }

    public void HideSelectObj()
    {
        NGUITools.SetActive(selectObj, false);
    }
}
