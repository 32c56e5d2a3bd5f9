using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads panels by name, shows one at a time, and remembers the ones shown before it.
/// </summary>
public class PanelManager : MonoBehaviour
{
    private static PanelManager instance;

    private Dictionary<string, BasePanel> panels = new Dictionary<string, BasePanel>();

    private BasePanel currentPanel;

    private List<BasePanel> previousPanels = new List<BasePanel>();

    public static PanelManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public BasePanel GetPanel(string name)
    {
        BasePanel panel;
        panels.TryGetValue(name, out panel);
        return panel;
    }

    public void ShowPanel(string name, bool hideCurrent = true, bool remember = true)
    {
        StartCoroutine(ShowPanelCoroutine(name, hideCurrent, remember));
    }

    /// <summary>
    /// Loads the panel the first time and runs its Init, then shows it; the panel shown before
    /// is hidden when hideCurrent, and kept for ShowPreviousWindow when remember.
    /// </summary>
    public IEnumerator ShowPanelCoroutine(string name, bool hideCurrent = true, bool remember = true)
    {
        BasePanel panel = GetPanel(name);
        if (panel == null)
        {
            Object prefab = ResManager.LoadExist(name);
            if (prefab == null)
            {
                yield break;
            }
            GameObject go = Object.Instantiate(prefab) as GameObject;
            go.transform.parent = transform;
            panel = go.GetComponent<BasePanel>();
            panels[name] = panel;
            yield return StartCoroutine(panel.Init());
        }
        if (currentPanel != null && currentPanel != panel)
        {
            if (remember)
            {
                previousPanels.Add(currentPanel);
            }
            if (hideCurrent)
            {
                NGUITools.SetActive(currentPanel.gameObject, false);
            }
        }
        currentPanel = panel;
        NGUITools.SetActive(panel.gameObject, true);
        yield return StartCoroutine(panel.Show());
        panel.Refresh();
    }

    public void ShowPreviousWindow()
    {
        if (currentPanel != null)
        {
            NGUITools.SetActive(currentPanel.gameObject, false);
        }
        currentPanel = null;
        if (previousPanels.Count > 0)
        {
            BasePanel panel = previousPanels[previousPanels.Count - 1];
            previousPanels.RemoveAt(previousPanels.Count - 1);
            currentPanel = panel;
            NGUITools.SetActive(panel.gameObject, true);
            StartCoroutine(panel.Show());
            panel.Refresh();
        }
    }

    public void RefrushCurrentPanel()
    {
        if (currentPanel != null)
        {
            currentPanel.Refresh();
        }
    }

    /// <summary>
    /// The player has entered the game: the login panels close and the title bar shows.
    /// </summary>
    public void OnLogin()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(true);
        foreach (BasePanel panel in panels.Values)
        {
            NGUITools.SetActive(panel.gameObject, false);
        }
        currentPanel = null;
        previousPanels.Clear();
    }

    /// <summary>
    /// Closes every panel; destroyAll also unloads them.
    /// </summary>
    public IEnumerator Clear(bool destroyAll)
    {
        foreach (BasePanel panel in panels.Values)
        {
            if (destroyAll)
            {
                NGUITools.Destroy(panel.gameObject);
            }
            else
            {
                NGUITools.SetActive(panel.gameObject, false);
            }
        }
        if (destroyAll)
        {
            panels.Clear();
        }
        currentPanel = null;
        previousPanels.Clear();
        yield break;
    }
}
