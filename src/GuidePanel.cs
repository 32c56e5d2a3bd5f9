using UnityEngine;

/// <summary>
/// The tutorial's guide; only there while a guide runs.
/// </summary>
public class GuidePanel : MonoBehaviour
{
    private static GuidePanel instance;

    public static GuidePanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }
}
