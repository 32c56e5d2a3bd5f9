using UnityEngine;

/// <summary>
/// The bar at the top of the game's screens with the player's messages.
/// </summary>
public class PlayerTitle : MonoBehaviour
{
    private static PlayerTitle instance;

    public UILabel labMessage;

    public UILabel labMessage2;

    public static PlayerTitle GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void HidePlayerTitle()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void ShowPlayerTitle(bool show)
    {
        NGUITools.SetActive(gameObject, show);
    }
}
