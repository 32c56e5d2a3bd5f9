/*
 * Forwards Facebook login, logout, binding, sharing and invite requests to static methods of a
 * Java class through AndroidJavaClass, and reads the access token and ids back as strings. Each
 * call opens and disposes its own AndroidJavaClass handle, so no Java object is kept between calls
 * on the C# side. initSDK only writes a log line.
 */
using UnityEngine;


    public class FaceBookSdk
    {
        public static bool IsInitFinish = false;
        private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.FBGameSdk";

        public static void initSDK()
        {
            Debug.Log("Facebook SDK init!");
        }
        /// <summary>
        /// 调用sdk接口
        /// </summary>
        /// <param name="args"></param>
        private static void callSdkApi(string apiName, params object[] args)
        {

            // apiName must match the Java static method exactly, and the params array becomes its
            // argument list, so login, Bangding, LoginOut and Invite pass none.
            log("Unity3D " + apiName + " calling...");
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                jc.CallStatic(apiName, args);
            }
        }

        #region public static

        /// <summary>
        /// 登陆
        /// </summary>
        public static void login()
        {
            Debug.Log("facebook_login  begin");
            callSdkApi("Login");
        }

        public static void Bangding()
        {
            callSdkApi("Bangding");
        }

        /// <summary>
        /// 获取accessToken,返回accessToken。
        /// </summary>
        public static string getAccessToken()
       {
            log("Unity3D getAccessToken calling...");
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                // The Java method names used by these getters (getLoginAccessToken, getfbUserid,
                // getUserId, GetUUID) differ in case and wording from the C# names and must be
                // kept as written.
                return jc.CallStatic<string>("getLoginAccessToken");
            }
        }
        public static string getFBUserid()
        {
            log("Unity3D getuseid calling...");
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                return jc.CallStatic<string>("getfbUserid");
            }
        }
        /// <summary>
        /// 注销
        /// </summary>
        public static void LoginOut()
        {
            callSdkApi("Logout");
        }

        /// <summary>
        /// 获取UserId 没有返回空
        /// </summary>
        /// <returns></returns>
        public static string GetUserId()
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                return jc.CallStatic<string>("getUserId");
            }
        }

        public static string GetUUID()
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                return jc.CallStatic<string>("GetUUID");
            }
        }

        public static void SharePicture(byte[] picture,string description,int id=0)
        {
            // The byte array, description and id reach Java in that order. The id is 0 when the
            // caller omits it.
            callSdkApi("SharePicture", picture, description,id);
        }

        public static void ShareApp(string title , string description)
        {
            // Title first, then description, in the order the Java method takes them.
            callSdkApi("ShareApp", title, description);
        }

        public static void Invite()
        {
            callSdkApi("Invite");
        }

        #endregion


        #region private static

        private static void log(string msg)
        {
            Debug.Log(msg);
        }

        #endregion
    }
