/*
 * Binding prompt: confirming starts the binding request on GameManager and closes, and closing
 * clears the binding flag.
 */
using UnityEngine;
using LitJson;

public class RussBdingTip : MonoBehaviour 
{
    public void SetValue()
    {
        
    }

    public void OnClose()
    {
        RussCallbackMessage.IsBangDing = false;
        Destroy(gameObject);
    }

    public void SureTo()
    {
        GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().getBdinginfo());
        OnClose();
    }
}
