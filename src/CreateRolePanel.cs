using UnityEngine;

/// <summary>
/// Creates the account's role on the chosen server with the typed name.
/// </summary>
public class CreateRolePanel : BasePanel
{
    public UIInput roleName;

    public void OnCreateClick()
    {
        PlayerAction.GetInstance().RegistPlayer(AccountControl.udid, roleName.value, 0, AccountControl.mess);
    }
}
