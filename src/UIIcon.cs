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
}
