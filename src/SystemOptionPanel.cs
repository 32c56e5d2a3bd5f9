/*
 * Drives the system options screen, one panel whose sub-windows (spread, gift code, sound,
 * password, GM online, account deletion, language, binding) are opened and closed by button
 * handlers. Start and Refresh set which buttons and windows are visible from
 * AccountControl.Channel and the area type. Inside each, later checks overwrite earlier ones, so
 * the order of the blocks decides the final state. Requests go through SystemOptionAction or
 * platform SDK calls, and relogin, password change and language switch run as coroutines on
 * GameManager or AccountControl. Some handlers keep state between calls: ShowCertificationTip sets
 * deletePhrase for ShowSecondPromptTip, and ShowLanguageTips sets curLanguageData for
 * ChangeLanguage.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SystemOptionPanel : BasePanel
{
    public enum WindowType
    {
        Spread = 1,
        GiftPackage = 2,
        Sound = 3,
    };

    public SystemOptionPanel.WindowType WinType = SystemOptionPanel.WindowType.Spread;
    public UILabel Label_ID;
    public UIInput Input_ID;

    public GameObject Win_Spread;
	public GameObject Win_GiftPackage;
	public UIInput Input_DuiHuan;
	public GameObject  Win_GMOnLine;
	public GameObject Win_Sound;

	public GameObject tencentObj;
	public UILabel labTencentLogin;

    public GameObject DuiHuanObj;
	public GameObject Btn_PassWord;
	public GameObject QQObj;

    public GameObject Win_PassWord;

    public UIInput Input_Old;
    public UIInput Input_New1;
    public UIInput Input_New2;

    public UILabel tipDesc;
    public UIInput InputDellet;

    public GameObject certificationTipObj;
    public GameObject SecondPromptTipObj;

    public UILabel switchAccountLabel;

    public GameObject lanGangChanel;

    public GameObject UISpriteDian;

    public GameObject Obj_Ucube;
    public GameObject Obj_NoUcube;
    public GameObject Obj_HaveUcube;

    public GameObject Btn_invite;
    public GameObject Btn_share;

    public GameObject DraviTraFBbD;
    public GameObject bingDingBT;
    public UILabel bdstring;
    public GameObject bingDingBT_End;
    public UILabel bdString_End;
    public GameObject fbBDingTipPanel;
    public GameObject MGloginoutBT;
	public RussBangdingItem bangdingItem;

	public GameObject Obj_CommentTip;
	public GameObject Obj_FacebookFenSi;

	public GameObject Btn_Mycard;
	public UIGrid btngrid;

	/// <summary>
	/// Filled in Init from LanguagePool.GetLanguageList(), with its items created under
	/// languageGrid.
	/// </summary>
	public UIItemListPool languagePool = new UIItemListPool();

	public GameObject VKBtn;

	public UIGrid languageGrid;
	public GameObject languageObj;
	public GameObject LanguageTips;
	/// <summary>
	/// Set by ShowLanguageTips and read by ChangeLanguage; while it is null, ChangeLanguage does
	/// nothing.
	/// </summary>
	private LanguageData curLanguageData;
	/// <summary>
	/// Filled from config by ShowCertificationTip; ShowSecondPromptTip compares the typed text
	/// against it.
	/// </summary>
	private string deletePhrase;

	/// <summary>
	/// Read from the current player on every access, not cached.
	/// </summary>
	private static GmOnLineContoller gmonlineController
	{
		get
		{
			return (GmOnLineContoller)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline);
		}
	}
	/// <summary>
	/// Sets the starting visibility when the panel starts. Win_GMOnLine is switched on first and
	/// can be switched off again further down for the China area or Android_Sj. Moving those checks
	/// above the first SetActive(true) would change the result.
	/// </summary>
	void Start()
	{
		Win_Sound.GetComponent<SoundOptionPanel>().Init();
		if (AccountControl.Channel == ChannelType.Android_Tencent)
		{
			tencentObj.SetActive(true);
		}
		else
		{
			tencentObj.SetActive(false);
		}
		Win_PassWord.SetActive(false);
		Win_GMOnLine.SetActive(true);
		DraviTraFBbD.SetActive(false);
		MGloginoutBT.SetActive(false);
		
		QQObj.SetActive(true);
		// QQObj stays visible only in the China area.
		if (AccountControl.GetInstance().GetAreaType() != AreaType.China)
		{
			QQObj.SetActive(false);
		}
		certificationTipObj.SetActive(false);
        SecondPromptTipObj.SetActive(false);
		// The password button starts visible only for these channels; the LanGang and Sj blocks
		// below can still change it.
		if (AccountControl.Channel == ChannelType.App_Store
			|| AccountControl.Channel == ChannelType.WPFULL
			|| AccountControl.Channel == ChannelType.Android_IappPay
			|| AccountControl.Channel == ChannelType.Android_Xmwan
			|| AccountControl.Channel == ChannelType.Android_17huang
			|| AccountControl.Channel == ChannelType.Android_Ptbus
			|| AccountControl.Channel == ChannelType.Android_TTGame
			|| AccountControl.Channel == ChannelType.Android_Media
			|| AccountControl.Channel == ChannelType.Android_TieXue1
			|| AccountControl.Channel == ChannelType.Android_TieXue2
			|| AccountControl.Channel == ChannelType.Android_TieXue3
			|| AccountControl.Channel == ChannelType.Android_TieXue4
			)
		{
			Btn_PassWord.SetActive(true);
		}
		else
		{
			Btn_PassWord.SetActive(false);
		}
		if (AccountControl.Channel == ChannelType.Android_LanGang)
		{
            // Android_LanGang overrides the generic defaults: its own section appears, and the
            // password button and both deletion prompts are hidden.
            Win_GMOnLine.SetActive(true);
            lanGangChanel.SetActive(true);
            Btn_PassWord.SetActive(false);
			certificationTipObj.SetActive(false);
            SecondPromptTipObj.SetActive(false);
        }
		else if (AccountControl.Channel == ChannelType.Android_DraviTra )
		{
            DraviTraFBbD.SetActive(true);
            // isRefrush picks which binding button shows: the end button with text 6701 or the
            // start button with text 6700. The config strings hold a literal backslash-n, which is
            // turned into a real line break.
            if (GameManager.GetInstance().isRefrush)
            {
                bdString_End.text = Config.ConfigString[6701].Replace("\\n", "\n");
                bingDingBT_End.gameObject.SetActive(true);
                bingDingBT.gameObject.SetActive(false);
            }
            else
            {
                bingDingBT.gameObject.SetActive(true);
                bingDingBT_End.gameObject.SetActive(false);
                bdstring.text = Config.ConfigString[6700].Replace("\\n", "\n");
            }
        }
		
		// This runs after the channel blocks, so a China-area LanGang build ends with Win_GMOnLine
		// hidden even though its block showed it.
		if(AccountControl.GetInstance().GetAreaType() == AreaType.China)
		{
			Win_GMOnLine.SetActive(false);
		}

		if(AccountControl.Channel == ChannelType.Android_Sj)
        {
			// The password button is shown for this channel only when the account belongs to the
			// MilaNor platform.
			if(SJSdk.GetInstance().milaNorAccount != null && SJSdk.GetInstance().milaNorAccount.platformID == MilaNorPlatformID.MilaNor)
            {
				Btn_PassWord.SetActive(true);
			}
			Win_GMOnLine.SetActive(false);
        }
	}
	/// <summary>
	/// Re-initialises the sound window and builds the language items from
	/// LanguagePool.GetLanguageList(); the whole body runs in one step, and the yield break only
	/// makes the method an iterator.
	/// </summary>
	public override IEnumerator Init()
	{
		Win_Sound.GetComponent<SoundOptionPanel>().Init();

		languagePool.Init(Config.LanguageItem, 1, languageGrid.gameObject);
		languagePool.Refresh(LanguagePool.GetLanguageList(), "SetItem", null);
		yield break;
	}

    public override IEnumerator Show()
    {
        // Each time the panel is shown, hides the player title and re-reads the sound settings,
        // then starts GameManager.GetStatus as a separate coroutine without waiting for it.
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        Win_Sound.GetComponent<SoundOptionPanel>().Init();
        GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().GetStatus());

		yield break;

	}

    /// <summary>
    /// Recomputes visibility on every refresh, repeating several of Start's checks so that later
    /// changes, such as the DraviTra login flag or Ucube binding, are picked up. As in Start, later
    /// blocks override earlier ones for the same object.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();

        // The default label is config 1561; Android_360 and Android_Vivo use 1560 instead.
        switchAccountLabel.text = Config.ConfigString[1561];
        if(AccountControl.Channel == ChannelType.Android_360 || AccountControl.Channel == ChannelType.Android_Vivo)
        {
            switchAccountLabel.text = Config.ConfigString[1560];
        }

		if (AccountControl.Channel == ChannelType.Android_Tencent)
		{
			// Platform values other than 1 or 2 leave the label as it was.
			if (TencentConfig.platform == 1)
			{
				labTencentLogin.text = Config.ConfigString[2064];
			}
			else if (TencentConfig.platform == 2)
			{
				labTencentLogin.text = Config.ConfigString[2065];
			}
		}

        // Hidden for every area first; only the Russian branch below shows it again.
        if (VKBtn)
        {
            VKBtn.SetActive(false);
        }

		if(AccountControl.GetInstance().GetAreaType() == AreaType.Germany || AccountControl.GetInstance().GetAreaType() == AreaType.Indonesia)
		{
			DuiHuanObj.SetActive(false);
		}
		else
		{
			DuiHuanObj.SetActive(true);
		}
        if (gmonlineController.HasNewReply)
        {
            UISpriteDian.SetActive(true);
        }
        else
        {
            UISpriteDian.SetActive(false);
        }
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            Obj_Ucube.SetActive(true);
            // CheckRussBangding chooses between the two Ucube states; e.g. on the Android_Ucube
            // channel it always returns true, so Obj_HaveUcube shows.
            if (CheckRussBangding())
            {
                Obj_NoUcube.SetActive(false);
                Obj_HaveUcube.SetActive(true);
            }
            else
            {
                Obj_NoUcube.SetActive(true);
                Obj_HaveUcube.SetActive(false);
            }
			bangdingItem.Refresh();
			VKBtn.SetActive(true);
		}
		else
        {
            Obj_Ucube.SetActive(false);
        }

        // Invite and share follow ShareManager, but on Android_DraviTraFB the share button is
        // forced on a few lines below.
        Btn_invite.SetActive(ShareManager.GetInstance().CanInvite());
        Btn_share.SetActive(ShareManager.GetInstance().CanShare());
        if (AccountControl.Channel == ChannelType.Android_DraviTra)
        {
            DraviTraFBbD.SetActive(true);
        }
        if (AccountControl.Channel == ChannelType.Android_DraviTraFB && DraviTraConfig.logined)
        {
            MGloginoutBT.SetActive(true);
        }
        else
        {
            MGloginoutBT.SetActive(false);
        }
		if(AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
			Btn_share.SetActive(true);
		}
        if (AccountControl.Channel == ChannelType.Android_DraviTra)
        {
            DraviTraFBbD.SetActive(true);
            if (GameManager.GetInstance().isRefrush)
            {
                bdString_End.text = Config.ConfigString[6701].Replace("\\n", "\n");
                bingDingBT_End.gameObject.SetActive(true);
                bingDingBT.gameObject.SetActive(false);
            }
            else
            {
                bingDingBT.gameObject.SetActive(true);
                bingDingBT_End.gameObject.SetActive(false);
                bdstring.text = Config.ConfigString[6700].Replace("\\n", "\n");
            }
        }

        // Hidden for China, America, Germany and Indonesia and shown elsewhere; the Android_Sj
        // block below hides it again on that channel whatever the area.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.China ||
            AccountControl.GetInstance().GetAreaType() == AreaType.America ||
            AccountControl.GetInstance().GetAreaType() == AreaType.Germany ||
            AccountControl.GetInstance().GetAreaType() == AreaType.Indonesia)
        {
            Win_GMOnLine.SetActive(false);
        }
        else
        {
            Win_GMOnLine.SetActive(true);
        }
        if (AccountControl.GetInstance().GetAreaType() == AreaType.China)
        {
            Win_GMOnLine.SetActive(false);
        }
        if (AccountControl.Channel == ChannelType.Android_Sj)
        {
            if (SJSdk.GetInstance().milaNorAccount != null && SJSdk.GetInstance().milaNorAccount.platformID == MilaNorPlatformID.MilaNor)
            {
                Btn_PassWord.SetActive(true);
            }
            Win_GMOnLine.SetActive(false);            
        }

		// Both prompts are optional references; when set, they are shown only on Android_Sj and
		// only while GameManager.isInReview is false.
		if(Obj_CommentTip != null)
        {
			Obj_CommentTip.SetActive(false);
			if (AccountControl.Channel == ChannelType.Android_Sj)
            {
				if (GameManager.isInReview == false)
                {
					Obj_CommentTip.SetActive(true);
				}
                else
                {
					Obj_CommentTip.SetActive(false);
				}
			}			
		}
		if (Obj_FacebookFenSi != null)
		{
			Obj_FacebookFenSi.SetActive(false);
			if (AccountControl.Channel == ChannelType.Android_Sj )
			{
				if (GameManager.isInReview == false)
				{
					Obj_FacebookFenSi.SetActive(true);
				}
				else
				{
					Obj_FacebookFenSi.SetActive(false);
				}
			}
		}

		if (Btn_Mycard != null)
		{
			if (AccountControl.Channel == ChannelType.Android_Sj )
			{
				// Shown once the player's level reaches mycardLevel; e.g. level 20 with
				// mycardLevel 20 shows it, and level 19 hides it.
				if(GameManager.GetInstance().GetPlayer().level >= GameManager.GetInstance().mycardLevel)
				{
					Btn_Mycard.SetActive(true);
				}
				else
				{
					Btn_Mycard.SetActive(false);
				}
			}
			else
			{
				Btn_Mycard.SetActive(false);
			}
			// Lays the grid out again after the visibility changes so its layout matches the new
			// set of buttons.
			btngrid.Reposition();
		}
		// The language picker starts closed on every refresh.
		languageObj.SetActive(false);
	}

	public void CommentTip()
    {
		GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ShowCommentTipE(true));
    }

	public void FacebookFenSi()
    {
		GameManager.GetInstance().GotoFacebookFans(true);
    }
	public void OnLogotTencent()
	{
		// Logs out of the SDK and resets TencentConfig.logined and isNeedTencentLogin before
		// ReLogin is started.
		TencentSdk.logout();

		TencentConfig.logined = false;
		TencentConfig.isNeedTencentLogin = true;

		GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());

		PanelManager.GetInstance().RefrushCurrentPanel();

	}

	public void OnDraviTraLoginout()
    {
        FaceBookSdk.LoginOut();
        DraviTraConfig.logined = false;
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

	/// <summary>
	/// Account deletion takes three steps: this shows certificationTipObj, ShowCertificationTip
	/// opens the second prompt with the required phrase, and ShowSecondPromptTip checks what was
	/// typed.
	/// </summary>
	public void LanGangCancelAccount()
	{
		if(certificationTipObj != null)
        {
			certificationTipObj.SetActive(true);
		}	
	}

	public void OnClose()
	{
		PanelManager.GetInstance().ShowPreviousWindow();
	}

	public void ShowCertificationTip()
    {
        if(SecondPromptTipObj != null)
        {
			SecondPromptTipObj.SetActive(true);
			deletePhrase = Config.ConfigString[6683];
			// When the config phrase is null or empty, the tip text is left unchanged, and
			// ShowSecondPromptTip can then never match a non-empty input.
			if(!string.IsNullOrEmpty(deletePhrase))
            {
				string tipStr = Config.ConfigString[6682];
				// e.g. a tip string "Type {1} to confirm" with phrase ABC becomes "Type ABC to
				// confirm".
				tipDesc.text = tipStr.Replace("{1}", deletePhrase);
			}		
		}
	}

    public void CloseCertificationTip()
    {
        certificationTipObj.SetActive(false);
    }

	public void CloseSecondPromptTip()
    {
		SecondPromptTipObj.SetActive(false);
	}

	public void ShowSecondPromptTip()
	{
		// Deletion starts only when the typed text is non-empty and matches deletePhrase exactly,
		// case included. Anything else shows tip 10091, including a call made before
		// ShowCertificationTip set the phrase.
		if (!InputDellet.value.Equals(string.Empty) && InputDellet.value.Equals(deletePhrase))
		{
			AccountControl.GetInstance().StartCoroutine(AccountControl.GetInstance().DelAccount());
		}
		else
        {
			TipManager.GetInstance().ShowTip(10091);
		}
		
	}

    public void OnNotice()
    {
        activityController.ApplyActivityList();
    }
    private ActivityController activityController
    {
        get
        {
            return (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController);
        }
    }


    /// <summary>
    /// The current player, looked up on every access.
    /// </summary>
    Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }


    public void OnSpread()
    {
        Win_Spread.SetActive(true);
        Label_ID.text = player.id.ToString();
    }

    public void CancelSpread()
    {
        Win_Spread.SetActive(false);
    }

    public void SpreadClick()
    {
        // Empty or non-numeric input sends nothing.
        int id;
        if (int.TryParse(Input_ID.value, out id))
            SystemOptionAction.GetInstance().SendSpread(id);
    }


    public void OnGiftPackage()
    {
        Win_GiftPackage.SetActive(true);
    }

    public void OnMyCard()
    {
        GameManager.GetInstance().StartCoroutine(SJSdk.GetInstance().ToMyCard());
    }


    public void DuiHuanClick()
    {
        // The raw input is sent as typed, even when it is empty.
        SystemOptionAction.GetInstance().ApplyDuiHuan(Input_DuiHuan.value);
    }

    public void CancelGiftPackage()
    {
        Win_GiftPackage.SetActive(false);
    }

    public void OnSound()
    {
        Win_Sound.SetActive(true);
        Win_Sound.GetComponent<SoundOptionPanel>().Init();
		
    }

    public void CancelSound()
    {
        Win_Sound.SetActive(false);
    }

    /// <summary>
    /// Each listed channel hands account switching to its own SDK. Only the final else starts
    /// AccountControl.ReLogin, so no relogin is started here for the listed channels.
    /// </summary>
    public void OnChengePlayer()
    {

        NotificationManager.GetInstance().StartOnceNotification();

        if( AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            UniCloud.trackLogout();
        }

		if (AccountControl.Channel == ChannelType.Android_LJ)
		{
			LJSDK.Instance.Logout("logout");
		}
        else if (AccountControl.Channel == ChannelType.Android_360)
		{
			P360StatusCode.IsSwitchAccount = true;
			P360GameSdk.SwitchAccount();
		}
		else if (AccountControl.Channel == ChannelType.Android_Vivo)
		{
		    VivoGameSdk.SwitchAccount();
		}
		else if (AccountControl.Channel == ChannelType.Android_M4399)
		{
			M4399GameSdk.logout();
		}
		else if (AccountControl.Channel == ChannelType.Android_AnZhi)
		{
			AnZhiGameSDK.loginout();
		}
		else if (AccountControl.Channel == ChannelType.Android_KuaiYong)
		{
			KuaiYongGameSDK.loginout();
		}
        else if (AccountControl.Channel == ChannelType.Android_FaceBook)
        {
            FaceBookSdk.LoginOut();
        }
        else if (AccountControl.Channel == ChannelType.Android_VK)
        {
            VkSdk.LoginOut();
        }
        else if (AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            FaceBookSdk.LoginOut();
        }
        else
        {
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        }
    }
    public void OpenPassword()
    {
        Win_PassWord.SetActive(true);
    }
    public void CancelPassword()
    {
        Win_PassWord.SetActive(false);
    }
    
    
	public void BdingUcube()
	{
		UcubeSdk.login();
	}
    public void BdingFB()
    {
        // Only opens the tip panel when it is closed; clicking again while it is open does
        // nothing.
        if (!fbBDingTipPanel.activeSelf)
        {
            fbBDingTipPanel.SetActive(true);
        }
        else
        {
            return;
        }
           
    }
    public void toLoginFBforBD()
    {
        FaceBookSdk.login();
        // isBDingFB is set as soon as login is requested, and the tip panel closes right away.
        GameManager.GetInstance().isBDingFB = true;
        fbBDingTipPanel.SetActive(false);

    }
    public void hideFBtipPanel()
    {
        fbBDingTipPanel.SetActive(false);
    }
	/// <summary>
	/// Checks the fields locally before any request: any empty field shows tip 37, new passwords
	/// that differ show tip 20077, and only then does the request coroutine start on GameManager.
	/// </summary>
	public void ChangePassword()
	{
		if (Input_Old.value.Equals(string.Empty) || Input_New1.value.Equals(string.Empty) || Input_New2.value.Equals(string.Empty))
		{
			TipManager.GetInstance().ShowTip(37);
			return;
		}

		if (Input_New1.value != Input_New2.value)
		{
			TipManager.GetInstance().ShowTip(20077);
			return;
		}
		GameManager.GetInstance().StartCoroutine(IEchangePassword());

	}

	public IEnumerator IEchangePassword()
    {
        WWWForm form = new WWWForm();
        // The account name comes from the PlayerPrefs key loginName, not from the player object.
        string name = PlayerPrefs.GetString("loginName");
        form.AddField("username", name);
        form.AddField("oldPassword", Input_Old.value);
        // New2 is sent; by this point ChangePassword has confirmed it equals New1.
        form.AddField("newPassword", Input_New2.value);
        form.AddField("channel", (int)(AccountControl.Channel));

        string url = Config.LoginServerURL + Config.ChangeUserPassword;

		// Android_Sj posts to a different path on the same login server.
		if (AccountControl.Channel == ChannelType.Android_Sj)
		{
			url = Config.LoginServerURL + Config.ChangeUserPasswordSJ;
		}

        WWW passwordWWW = new WWW(url, form);
        yield return passwordWWW;

        // A non-empty transport error shows tip 500; otherwise a body of 1, 2 or 3 picks a tip,
        // and any other body shows nothing.
        if (passwordWWW.error != null && !passwordWWW.error.Equals(string.Empty))
        {
            TipManager.GetInstance().ShowTip(500);
        }
        else if (passwordWWW.text.Equals("1"))
        {
            TipManager.GetInstance().ShowTip(36);
        }
        else if (passwordWWW.text.Equals("2"))
        {
            TipManager.GetInstance().ShowTip(35);
        }
        else if (passwordWWW.text.Equals("3"))
        {
            TipManager.GetInstance().ShowTip(38);
        }
    }

	public void openGmOnline()
	{
		//获取当前已有提问个数
		PanelManager.GetInstance().ShowPanel(Config.GmOnlinePanel, false,false);
		SystemOptionAction.GetInstance().getGmInfo();
	}
	public void ShareApp()
	{
        // Only the Android_FaceBook, Android_VK and Android_DraviTraFB channels share; on any
        // other channel this does nothing.
        if (AccountControl.Channel == ChannelType.Android_FaceBook)
        {
            FaceBookSdk.ShareApp("battleship", "Let's Fight together!");
        }
        else if (AccountControl.Channel == ChannelType.Android_VK)
        {
            VkSdk.ShareApp("battleship", "Let's Fight together!");
        }
        else if (AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            FaceBookSdk.ShareApp("battleship", "Let's Fight together!");
        }
    }
    public void Invite()
    {
        // VK shows the friend tip before fetching the invite list; channels other than these three
        // do nothing.
        if (AccountControl.Channel == ChannelType.Android_FaceBook || AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            FaceBookSdk.Invite();
        }
        else if (AccountControl.Channel == ChannelType.Android_VK)
        {
            TipManager.GetInstance().ShowVkFriend();
            VkSdk.GetInviteList();
        }
    }

    public void OpenVKGroup()
    {
        Application.OpenURL("https://vk.com/example_group");
    }

    public void OpenBangding()
    {
        bangdingItem.gameObject.SetActive(true);
		bangdingItem.Refresh();
	}

	public void ShowLanguageTips(LanguageData data)
    {
		curLanguageData = data;
		LanguageTips.SetActive(true);
	}

	public void CloseLanguageTips()
    {
		LanguageTips.SetActive(false);
	}
	public void ChangeLanguage()
    {
		// Nothing happens until ShowLanguageTips has stored a language, and the stored choice
		// stays after the tips close.
		if (curLanguageData != null)
		{
			GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ChangeLanguage(curLanguageData.name));
		}
    }
	/// <summary>
	/// Returns true on Android_RusChengYou when BdingChannel holds Ucube plus Facebook or VK, and
	/// on the Facebook and VK channels when it holds Ucube. The Android_Ucube channel always
	/// returns true, and every other channel returns false. E.g. RusChengYou with Ucube and VK
	/// gives true, but with Ucube alone gives false.
	/// </summary>
	public bool CheckRussBangding()
    {
        if(AccountControl.Channel == ChannelType.Android_RusChengYou)
        {
            if(AccountControl.GetInstance().BdingChannel.Contains((int)ChannelType.Android_Ucube))
            {
                if (AccountControl.GetInstance().BdingChannel.Contains((int)ChannelType.Android_FaceBook) || AccountControl.GetInstance().BdingChannel.Contains((int)ChannelType.Android_VK))
                {
                    return true;
                }                    
                else
                    return false;
            }
            else
                return false;          
        }
        else if(AccountControl.Channel == ChannelType.Android_FaceBook || AccountControl.Channel == ChannelType.Android_VK)
        {
            if (AccountControl.GetInstance().BdingChannel.Contains((int)ChannelType.Android_Ucube))
            {
                return true;  
            }
            else
                return false;
        }
        else if(AccountControl.Channel == ChannelType.Android_Ucube)
        {
            return true;
        }

        return false;
    }
}
