using UnityEngine;

/// <summary>
/// The rename prompt of the player's detail.
/// </summary>
public class ChangeNamePanel : MonoBehaviour
{
    private static ChangeNamePanel instance;

    public static ChangeNamePanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The server took the new name: the prompt closes and the panel shows the name.
    /// </summary>
    public void ChangeNameSuccess()
    {
        NGUITools.SetActive(gameObject, false);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
