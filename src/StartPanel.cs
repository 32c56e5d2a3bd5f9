using System.Collections;
using UnityEngine;

/// <summary>
/// The first panel: the chosen server, entering the game with the logged-in account, and the
/// way to the login panel.
/// </summary>
public class StartPanel : BasePanel
{
    public UILabel label_Server;

    public override void Refresh()
    {
        ServerInfo server = AccountControl.GetInstance().GetCurServerInfo();
        label_Server.text = server != null ? server.Logicname : string.Empty;
    }

    public void ShowLogin()
    {
        PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false);
    }

    /// <summary>
    /// Enters the game on the chosen server with the account that logged in without connecting.
    /// </summary>
    public void OnEnterGame()
    {
        if (AccountControl.GetInstance().uri == null)
        {
            ShowLogin();
        }
        else if (!GameClientNet.NetManager.GetInstance().Connected)
        {
            StartCoroutine(AccountControl.GetInstance().LoginLoginServer());
        }
    }
}
