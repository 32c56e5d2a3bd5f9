using UnityEngine;

/// <summary>
/// The start of the game: the "Login" scene's object. It lives across scenes and creates the
/// managers the game needs.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    public static GameManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        // "Login" is loaded again on relogin; the manager kept from before stays the only one.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        gameObject.AddComponent<MusicManager>();
    }

    void Start()
    {
        Debug.Log("GameManager started");
    }
}
