using System.Collections;
using UnityEngine;

/// <summary>
/// A panel shown by PanelManager: Init runs once when it is loaded, Show each time it is shown.
/// </summary>
public abstract class BasePanel : MonoBehaviour
{
    public virtual IEnumerator Init()
    {
        yield break;
    }

    public virtual IEnumerator Show()
    {
        yield break;
    }

    public virtual void Refresh()
    {
    }

    public virtual void ReturnBack()
    {
    }
}
