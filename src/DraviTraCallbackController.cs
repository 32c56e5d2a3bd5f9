using UnityEngine;

/// <summary>
/// DraviTra (America area): the object its SDK answers, which hands the Google Play payment answers
/// on; loginType is saved as DraviTraLoginType after login.
/// </summary>
public class DraviTraCallbackController : MonoBehaviour
{
    public static byte loginType = 0;

    public void OnGameSdkCallback(string jsonstr)
    {
        DraviTraGooglePayCallbackController.GetInstance().OnGameSdkCallback(jsonstr);
    }
}
