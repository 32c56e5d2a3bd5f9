// Stand-in for NGUI's widgets: labels, sprites, textures, inputs, toggles, popup lists.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 20;
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    /// <summary>Takes the picture's own size.</summary>
    public override void MakePixelPerfect()
    {
        if (mainTexture != null) { width = mainTexture.width; height = mainTexture.height; }
    }
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
    public bool isSelected;
}

/// <summary>A tap flips a lone toggle (group 0) and turns on one of a group, turning the others of its group off.</summary>
public class UIToggle : MonoBehaviour
{
    public bool value;
    public int group;

    void OnClick()
    {
        if (group != 0)
            foreach (UIToggle other in FindObjectsOfType<UIToggle>())
                if (other.group == group) other.value = false;
        value = group != 0 || !value;
    }
}

public class UIPopupList : MonoBehaviour
{
    public string value;
}

/// <summary>Steps through its frames at framesPerSecond; one that does not loop stops after the last.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int frames = 1;
    public int framesPerSecond = 30;
    public bool loop = true;
    int frame;
    float elapsed;
    bool active = true;

    public bool isPlaying { get { return active; } }

    void Update()
    {
        if (!active || framesPerSecond <= 0) return;
        elapsed += Time.deltaTime;
        while (active && elapsed >= 1f / framesPerSecond)
        {
            elapsed -= 1f / framesPerSecond;
            if (++frame < frames) continue;
            if (loop) frame = 0; else active = false;
        }
    }
}

/// <summary>Sends functionName to target when clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        GameObject to = target != null ? target : gameObject;
        if (!string.IsNullOrEmpty(functionName)) to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
