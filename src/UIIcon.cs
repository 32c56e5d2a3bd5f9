using UnityEngine;

/// <summary>
/// An icon picture on a texture widget.
/// </summary>
public class UIIcon : MonoBehaviour
{
    public UITexture icon;

    /// <summary>
    /// Shows the picture at path; the options are the icon's frame settings, -1 where unused.
    /// </summary>
    public void SetIcon(string path, params int[] options)
    {
        icon.mainTexture = Resources.Load("Icon/" + path, typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Shows the icon of a currency, of held items or of an item kind.
    /// </summary>
    public void SetIcon(object obj)
    {
        if (obj is Currency)
        {
            SetIcon(((Currency)obj).GetIconName());
        }
        else if (obj is BackpackData)
        {
            SetIcon(((BackpackData)obj).GetInfo());
        }
        else if (obj is BackpackInfo)
        {
            SetIcon(((BackpackInfo)obj).icon);
        }
    }
}
