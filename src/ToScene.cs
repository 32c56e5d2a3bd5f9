/*
 * Keeps one empty child object, hidden at first, as a cover; Awake sets the static instance, so
 * GetInstance gives null before then.
 */
using UnityEngine;

/// <summary>
/// The cover shown while the game changes scene.
/// </summary>
public class ToScene : MonoBehaviour
{
    private static ToScene instance;

    public GameObject cover;

    public static ToScene GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        cover = new GameObject("Cover");
        cover.transform.parent = transform;
        cover.SetActive(false);
    }

    public void ReadyShowScene()
    {
        cover.SetActive(true);
    }

    public void ShowToScene(bool show)
    {
        // Inverted: true hides the cover.
        cover.SetActive(!show);
    }
}
