/*
 * Checks that both fields are filled and shows a tip for the first empty one. Otherwise it starts
 * registration as a coroutine: Android_Sj goes through RegistSJ, and every other channel goes
 * through Regist with the device id.
 */
using UnityEngine;

/// <summary>
/// Registers a new account with the typed name and password.
/// </summary>
public class RegisterPanel : BasePanel
{
    public UIInput registName;

    public UIInput registPassword;

    public void OnRegisterClick()
    {
        if (string.IsNullOrEmpty(registName.value))
        {
            TipManager.GetInstance().ShowTip(50009);
        }
        else if (string.IsNullOrEmpty(registPassword.value))
        {
            TipManager.GetInstance().ShowTip(50010);
        }
        else if (AccountControl.Channel == ChannelType.Android_Sj)
        {
            StartCoroutine(AccountControl.GetInstance().RegistSJ(registName.value, registPassword.value));
        }
        else
        {
            StartCoroutine(AccountControl.GetInstance().Regist(registName.value, registPassword.value, GameManager.GetDeviceID()));
        }
    }
}
