using UnityEngine;

/// <summary>
/// One stock phrase in the chat panel's list; choosing it puts the phrase in the input.
/// </summary>
public class WordLabelItem : MonoBehaviour
{
    public UILabel label;

    public UISprite higlight;

    private object itemValue;

    public void SetItemValue(object value)
    {
        itemValue = value;
        label.text = value.ToString();
    }

    public object GetItemValue()
    {
        return itemValue;
    }

    public void OnClick()
    {
        ChatPanel chatPanel = (ChatPanel)PanelManager.GetInstance().GetPanel(Config.ChatPanel);
        chatPanel.WordChose(gameObject);
    }
}
