/*
 * One row in the language list: SetItem shows the icon and display name and turns the selection
 * marker on only when the stored CurLanguage preference equals the item's name. ChangeLanguage
 * hands that name to GameManager's language-switch coroutine.
 */
using UnityEngine;

public class LanguageItem : MonoBehaviour {

    public GameObject selectObj;
    public UIIcon icon = null;
    public UILabel nameLabel = null;

    LanguageData data = null;

    public void SetItem(LanguageData tData) {
        data = tData;
        icon.SetIcon(Config.LanguagePath + data.icon, -1, -1, -1, -1, -1);
        nameLabel.text = data.visName;
        string curname = PlayerPrefs.GetString("CurLanguage");
        if (!string.IsNullOrEmpty(curname) && curname.Equals(data.name)) {
            selectObj.SetActive(true);
        }
        else {
            selectObj.SetActive(false);
        }
    }

    public void ChangeLanguage() {
        // Needs SetItem to have run first, because data starts as null.
        GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ChangeLanguage(data.name));
    }
}
