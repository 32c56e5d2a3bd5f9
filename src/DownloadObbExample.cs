/*
 * On Android, requests storage and phone permissions, then looks for the main expansion (OBB) file
 * under the path that GooglePlayDownloader reports. If the file exists, the code moves straight to
 * the Login scene. Otherwise it posts the version, channel and store to a server picked by channel
 * and test flag, and expects a "url,bytes" reply. It stores both values on GooglePlayDownloader,
 * then either shows the buttons or starts the fetch at once. loadLevel polls for the file every
 * 0.1 s. expPath must already be set by StartExpPath before OnDownload or loadLevel run.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class DownloadObbExample : MonoBehaviour
{
    /// <summary>
    /// Picks the server URL and all three UI texts, and is sent to the server as its integer value.
    /// </summary>
    public ChannelType channel;
    /// <summary>
    /// Sent to the server only as its integer value, in the storeType field.
    /// </summary>
    public StoreType storeType;

    /// <summary>
    /// Copied into GooglePlayDownloader.IsGoogleChannel in Start, before the platform check and any
    /// downloader call.
    /// </summary>
    public bool isUseGoogleStore = false;

    public UILabel labTip;

    /// <summary>
    /// Hidden in Awake and shown only when the server reply is valid and isShowDownloadBtn is set.
    /// </summary>
    public GameObject buttons;

    public List<Shader> textShader;
    public List<TextAsset> xmlList;
    public UILabel labUpdate;
    public UILabel labQuit;

    /// <summary>
    /// For most channels, switches loginServerURL to a second address; the SongGang, FaceBook, VK
    /// and fallback cases ignore it.
    /// </summary>
    public bool isTest = false;
    public bool isShowDownloadBtn=false;

    /// <summary>
    /// Makes sure the scene loads once even when more than one loadLevel coroutine is polling.
    /// </summary>
    private bool downloadStarted;
    /// <summary>
    /// Stays null until StartExpPath fills it; loadLevel passes it to GetMainOBBPath on every poll.
    /// </summary>
    private string expPath;
    private WWW www;
    private string nextScene = "Login";
    /// <summary>
    /// The whole list is requested, and all of it must be granted before any download work starts.
    /// </summary>
    private string[] needPermission = new string[] { "android.permission.WRITE_EXTERNAL_STORAGE", "android.permission.READ_EXTERNAL_STORAGE", "android.permission.SEND_SMS", "android.permission.READ_PHONE_STATE" };

    private void Awake()
    {
        // Runs before Start, so the buttons stay hidden until the server reply decides.
        buttons.SetActive(false);
    }
//分平台显示文本内容
    private void Start()
    {
        
        // Turns literal backslash-n pairs into real line breaks; texts that already hold real
        // newlines are left as they are.
        labTip.text = downloadTip.Replace("\\n", "\n");
        labUpdate.text = GetUpdateString();
        labQuit.text = GetQuitString();
 
        GooglePlayDownloader.IsGoogleChannel = isUseGoogleStore;
        // On other platforms nothing more happens: no permission request, download or scene
        // change.
        if(!GooglePlayDownloader.RunningOnAndroid())
        {
            return ;
        }

        StartCoroutine (StartExpPath());
    }

    public IEnumerator StartExpPath()
    {
        // Waits for the request coroutine to finish; if any permission is still missing
        // afterwards, this coroutine ends silently.
        yield return StartCoroutine(CheckPermission.RequestPermissionList(needPermission));

        if (CheckPermission.CheckPermissionList(needPermission))
        {
            expPath = GooglePlayDownloader.GetExpansionFilePath();
			// With no expansion path, the flow stops without downloading or loading a scene.
			if (expPath == null) {
				yield break;
			}
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            string patchPath = GooglePlayDownloader.GetPatchOBBPath (expPath);
            // Only the main file decides the branch; the patch path is looked up but does not
            // affect the choice.
            if (mainPath != null) {
                StartCoroutine (loadLevel());
			}else{
                StartCoroutine(GetDownloadUrl());
            }
        }
    }

    public void OnDownload()
    {
        // The download info must be set before FetchOBB, and polling starts at once so the scene
        // loads as soon as the file appears.
        GooglePlayDownloader.SetDownloadInfo();
        GooglePlayDownloader.FetchOBB();
        StartCoroutine(loadLevel());
    }

    public void OnExit()
    {
        Application.Quit();
    }

//监控loder是否下载好
    protected IEnumerator loadLevel()
    {
        string mainPath;
        // Checks first and waits only when the file is missing, so a file that already exists
        // loads the scene with no delay.
        do
        {
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            if (mainPath != null)
                break;
            yield return new WaitForSeconds(0.1f);
        } while (mainPath == null);

        if (!downloadStarted)
        {
            downloadStarted = true;
            // Set before LoadLevel so the next scene already sees the OBB as complete.
            GooglePlayDownloader.IsObbCompleted = true;
            Application.LoadLevel(nextScene);
        }
    }

    private IEnumerator GetDownloadUrl()
    {
        WWWForm loginForm = new WWWForm();
		loginForm.AddField("version", GooglePlayDownloader.version);
        loginForm.AddField("channel", (int)channel);
        loginForm.AddField("storeType", (int)storeType);
        WWW loginWWW = new WWW(loginServerURL, loginForm);
        Debug.Log(loginWWW.url);
		yield return loginWWW;
        Debug.Log("GetDownloadUrl >>>>>loginWWW" + loginWWW.text);

        // A null or empty error counts as success.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            Debug.LogError(("Network connection failure : " + loginWWW.error));
        }
        else
        {
           // The reply is split on commas, e.g. "U,52428800" gives url U and totalBytes 52428800;
           // fields after the second are ignored.
           string[] strList= loginWWW.text.Split(',');

            if (strList.Length > 1)
            {
                  Debug.Log("strList loginWWW >>>>>" + strList);

                string url = strList[0];
                int totalBytes = int.Parse(strList[1]);

                Debug.Log("GetDownloadUrl   get url and bytes>>>>" + url + "   " + totalBytes );

                GooglePlayDownloader.url = url;
                GooglePlayDownloader.obbTotalBytes = totalBytes;

                Debug.Log("GetDownloadUrl getUrl and bytes OK <<<<<");

                // Either waits for the player to press the button, or starts the download with no
                // prompt.
                if (isShowDownloadBtn)
                {
                    buttons.SetActive(true);
                }
                else
                {
                    OnDownload();
                }
                Debug.Log("GetDownloadUrl buttons OK <<<<<");
            
            }
            else
            {
                // A reply with fewer than two fields leaves the player with no buttons and no
                // download.
                buttons.SetActive(false);
                Debug.Log ("GetDownloadUrl buttons false >>>>>");
            }
        }
    }

    /// <summary>
    /// Chooses the download-info server from channel and isTest; any channel not listed here falls
    /// through to the last address. The paths differ: LoginServer/cutpackagedownurl for the first
    /// two groups and the fallback, version/get_package for Sj, EFun and Indonesia.
    /// </summary>
    string loginServerURL {
        get {
            if (channel == ChannelType.Android_LanGang)
            {
                if (isTest)
                {
                    return "http://203.0.113.10:18101/LoginServer/cutpackagedownurl";
                }
                return "http://203.0.113.11:18101/LoginServer/cutpackagedownurl"; 
                
            }
            else if (channel == ChannelType.Android_SongGang || channel == ChannelType.Android_FaceBook || channel == ChannelType.Android_VK)
            {
                return "http://login-a.example:80/LoginServer/cutpackagedownurl";
            }
            else if (channel == ChannelType.Android_DraviTra || channel==ChannelType.Android_DraviTraFB)
            {
                if (isTest)
                {
                    return "http://203.0.113.12/LoginServer/cutpackagedownurl";
                }
                return "http://login-b.example/LoginServer/cutpackagedownurl";
            }
            else if(channel==ChannelType.Android_Sj)
            {
                if(!isTest)//正式
                {
                    return "http://login-c.example/version/get_package";
                }
                return "http://203.0.113.13/version/get_package";                                
            }
            else if(channel==ChannelType.Android_EFun)
            {
                if(!isTest)
                {
                    return "http://login-d.example/version/get_package";
                }
                return "http://test-d.example/version/get_package";
            }else if(channel==ChannelType.Android_Indonesia)
            {
                if(!isTest)
                {
                    return "http://login-e.example/version/get_package";
                }
                return "http://203.0.113.14:8080/version/get_package";
            }
            return "http://login-f.example:8080/LoginServer/cutpackagedownurl";
        }
    }

    /// <summary>
    /// Prompt text per channel; unlike loginServerURL, DraviTra and DraviTraFB share the English
    /// text of SongGang, FaceBook and VK.
    /// </summary>
    string downloadTip {
        get {
            if (channel == ChannelType.Android_LanGang)
            {
                return "게임 리소스를 다운로드하시겠습니까?\n(WIFI환경에서 다운로드 권장)";
            }
            else if (channel == ChannelType.Android_SongGang || channel == ChannelType.Android_FaceBook || channel == ChannelType.Android_VK||channel == ChannelType.Android_DraviTra || channel==ChannelType.Android_DraviTraFB)
            {
                return "You need to update the data pack to get into the game, do you want to update it? \n (Recommended to download in WiFi environment)";
            }
            else if(channel==ChannelType.Android_Sj)
            {
                return "當前有最新版本，您是否進行更新？";
            }
            else if(channel==ChannelType.Android_EFun)
            {
                return "Bevor Sie das Spiel betreten, müssen zuerst Daten erneuern , möchten Sie updaten？";
            }
            else if(channel==ChannelType.Android_Indonesia)
            {
                return "Sekarang ada update, apakah ingin update?";   
            }
            return "您需要更新数据包才能进入游戏，是否进行更新？\n(建议在WiFi环境下下载)";
        }
    }

	/// <summary>
	/// Label for the update button, with the same channel grouping as downloadTip and the same
	/// fallback text.
	/// </summary>
	string GetUpdateString(){
		if (channel == ChannelType.Android_LanGang)
		{
			return "업데이트";
		}
		else if (channel == ChannelType.Android_SongGang || channel == ChannelType.Android_FaceBook || channel == ChannelType.Android_VK || channel == ChannelType.Android_DraviTra ||channel==ChannelType.Android_DraviTraFB)
		{
			return "Update";
		}
		else if(channel==ChannelType.Android_Sj)
		{
			return "更新";
		}
		else if(channel==ChannelType.Android_EFun)
		{
            return "Updaten";   
		}else if(channel==ChannelType.Android_Indonesia)
		{
            return "Update";
		}
		return "更新";
	}

	/// <summary>
	/// Label for the quit button, with the same channel grouping; OnExit closes the application.
	/// </summary>
	public string GetQuitString(){
		if (channel == ChannelType.Android_LanGang)
		{
			return "종료";
		}
		else if (channel == ChannelType.Android_SongGang || channel == ChannelType.Android_FaceBook || channel == ChannelType.Android_VK || channel == ChannelType.Android_DraviTra || channel==ChannelType.Android_DraviTraFB)
		{
			return "Quit";
		}
		else if(channel==ChannelType.Android_Sj)
		{
			return "退出";

		}
		else if(channel==ChannelType.Android_EFun)
		{
            return "Verlassen";
		}
		else if(channel==ChannelType.Android_Indonesia)
		{
            return "Batal";
		}
		return "退出";
	}
}
