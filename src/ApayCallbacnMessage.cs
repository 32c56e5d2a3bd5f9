/*
 * Handles a payment result string: it always clears GameManager.IsChongZhi first, then shows tip
 * 41025 for any code other than "0".
 */
using UnityEngine ;
using System;

public class ApayCallbacnMessage : MonoBehaviour
{
	public static void orderBack (string code)
	{
		GameManager.IsChongZhi = false;
		log(string.Format("CallbackMessage - OnPayCallback: code={0}", code)) ;
		if(!code.Equals("0")){
            TipManager.GetInstance().ShowTip(41025, null, null, null, null);
		}
	}
    private static void log(string msg) {
        print(msg);
    }
}
