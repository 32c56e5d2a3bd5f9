using UnityEngine;

/// <summary>
/// The prompt shown over a paused battle; only there while a battle is paused.
/// </summary>
public class PauseFightTips : MonoBehaviour
{
    private static PauseFightTips instance;

    public static PauseFightTips GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
