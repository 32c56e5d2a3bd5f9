/*
 * Tracks Android permission results in a shared static dictionary keyed by permission name.
 * RequestPermissionList clears the dictionary and records 0 for each permission the Java side
 * reports as granted. Otherwise it polls once a second until OnRequestPermission has stored a
 * result for that name. CheckPermissionList reads the same dictionary once the coroutine has
 * finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Maps Android permission names to a result. CheckPermissionList accepts only 0 as granted.
/// </summary>
public class CheckPermission : MonoBehaviour 
{
    private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.PermissionRequestSDK";
    /// <summary>
    /// Written by both the static coroutine and the instance callback, so every caller and every
    /// component sees the same results.
    /// </summary>
    public static Dictionary<string, int> NeedPermissionList = new Dictionary<string, int>();

    /// <summary>
    /// 调用sdk接口
    /// </summary>
    /// <param name="args"></param>
    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }
    private static bool CheckPermissionOne(string permission)
    {
        log("Unity3D CheckPermission calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<bool>("CheckPermission", permission);
        }
    }
    private static void log(string msg)
    {
        print(msg);
    }

    public static IEnumerator RequestPermissionList(string[] checkPermissionList)
    {
        NeedPermissionList.Clear();
        for (int i=0;i< checkPermissionList.Length;i++)
        {
            log("ChecPermission="+ checkPermissionList[i]);
            if (CheckPermissionOne(checkPermissionList[i]))
            {
                NeedPermissionList.Add(checkPermissionList[i],0);
            }
            // Holds this permission until a result exists, and names are handled strictly in
            // order, so a later name is not checked until every earlier one has a value.
            while (!NeedPermissionList.ContainsKey(checkPermissionList[i]))
            {
                yield return new WaitForSeconds(1);
            }
        }
    }

    public static bool CheckPermissionList(string[] checkPermissionList)
    {
        // Starts true, so an empty array returns true. Any missing name or nonzero result makes it
        // false, and it stays false.
        bool allGranted = true;
        for (int i = 0; i < checkPermissionList.Length; i++)
        {
            if (NeedPermissionList.ContainsKey(checkPermissionList[i]))
            {
                allGranted = allGranted && (NeedPermissionList[checkPermissionList[i]] == 0);
            }
            else
            {
                allGranted = false;
            }
        }
        return allGranted;
    }

    public void OnRequestPermission(string  jsonstr)
    {
        log("OnRequestPermission=" + jsonstr);
        // The JSON must hold a string "permission" and an int "grantResult". A later result for
        // the same name overwrites the earlier one.
        JsonData jsondata = JsonMapper.ToObject(jsonstr);
        string permission = (string)jsondata["permission"];
        int grantResult=(int)jsondata["grantResult"];
        if (NeedPermissionList.ContainsKey(permission))
        {
            NeedPermissionList[permission]= grantResult ;
        }
        else
        {
            NeedPermissionList.Add(permission, grantResult);
        }
    }
}
