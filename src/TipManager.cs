using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows tips on the screen: a label on the game manager's object, and a log line.
/// </summary>
public class TipManager : MonoBehaviour
{
    private static TipManager instance;

    public UILabel tipLabel;

    public List<string> RollList = new List<string>();

    private List<object> currencyList = new List<object>();

    public static TipManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        GameObject tip = new GameObject("Tip");
        tip.transform.parent = transform;
        tipLabel = tip.AddComponent<UILabel>();
    }

    /// <summary>
    /// Shows the text of the tip table for id.
    /// </summary>
    public void ShowTip(int id, params object[] args)
    {
        TipInfo info = TipPool.GetTipInfo(id);
        Show(id, info != null ? info.description : string.Empty);
    }

    public void ShowFloatTip(string text)
    {
        Show(0, text);
    }

    public void ShowVersionErrorTip(string text)
    {
        Show(0, text);
    }

    /// <summary>
    /// The server can't be reached, and the game can't go on without it.
    /// </summary>
    public void ShowNoReconnectionTip(uint accountId, string mess)
    {
        ShowTip(22);
    }

    /// <summary>
    /// The connection was lost; logging in again reconnects.
    /// </summary>
    public void ShowReconnectionTip()
    {
        ShowTip(22);
    }

    /// <summary>
    /// A report of the guild war, as the server wrote it.
    /// </summary>
    public void ShowGuildWarFightReportTip(ServerTips tips)
    {
        Show(0, tips.GetTip());
    }

    public List<object> GetCurrencyList()
    {
        return currencyList;
    }

    private void Show(int id, string text)
    {
        tipLabel.text = text;
        Debug.Log("Tip " + id + ": " + text);
    }
}
