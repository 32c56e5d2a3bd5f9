using UnityEngine;

/// <summary>
/// The rename prompt of the player's detail.
/// </summary>
public class ChangeNamePanel : MonoBehaviour
{
    private static ChangeNamePanel instance;

    public UIInput nameInput;

    public static ChangeNamePanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The OK button: the typed name goes to the server.
    /// </summary>
    public void OnOkClick()
    {
        AccountControl.GetInstance().SetPlayerName(nameInput.value);
    }

    /// <summary>
    /// The server took the new name: the prompt closes and the detail shows the name.
    /// </summary>
    public void ChangeNameSuccess()
    {
        NGUITools.SetActive(gameObject, false);
        transform.parent.GetComponent<PlayerDetail>().Refresh();
    }
}
