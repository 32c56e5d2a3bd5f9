/*
 * Drives the player detail panel: name, experience, fight power, prestige, energy, icon choice and
 * the energy recovery timer. Init, Show and Refresh are called from outside this class. Update
 * rewrites the timer label every frame from the player's currency handler, which is looked up
 * again on every access.
 */
using UnityEngine;

public class PlayerDetail : MonoBehaviour
{


    public UILabel nameLabel;
    public UILabel expLabel;
    public UILabel prestigeLabel;
    public UILabel fightPowerLable;
    public UILabel labEnergy;
    public ChangePlayerIcon changePlayerIcon;
    public UILabel timeLabel;
    public GameObject changeName;
    public GameObject exchangeGift;
    public GameObject exchangeGiftPanel;
    public GameObject ChangeNamePanel;

    /// <summary>
    /// Fetches the handler from the current player on each access. The cast assumes the CURRENCY
    /// handler is a CurrencyController.
    /// </summary>
    CurrencyController currencyController
    {
        get
        {
            return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        }
    }

    // Use this for initialization
    public void Init()
    {
        changePlayerIcon.Init();
    }


    public void Show()
    {
        changePlayerIcon.Show();
        // The change-name and exchange-gift buttons both follow the ChangeName shield state. They
        // are shown only when that state is Open and hidden for any other state.
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ChangeName);
        if (state == FunctionShieldState.Open)
        {
            changeName.SetActive(true);
            exchangeGift.SetActive(true);
        }
        else
        {
            changeName.SetActive(false);
            exchangeGift.SetActive(false);
        }
    }

    public void Refresh()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        nameLabel.text = player.name;
        // For example, exp 40 and exp_max 100 display as "40/100".
        expLabel.text = player.exp + "/" + player.exp_max;
        fightPowerLable.text = player.fightPower.ToString();
        prestigeLabel.text = player.ToChineseK(player.prestige);
        labEnergy.text = player.Energy + "/" + player.MaxEnergy;
        changePlayerIcon.Refresh();
	}

    public void ChangeIcon()
    {
        // The selected index is cast to byte, which keeps only its low 8 bits.
        PlayerAction.GetInstance().ApplySavePlayerIcon((byte)changePlayerIcon.curSelectIcon);
    }

    public void Close()
    {
        NGUITools.SetActive(this.gameObject, false);
    }
    public void CloseExchange()
    {
        exchangeGiftPanel.SetActive(false);
    }

    public void OpenExchange()
    {
        exchangeGiftPanel.SetActive(true);
    }

	public void ShowChangeName()
	{
		ChangeNamePanel.SetActive(true);
	}
	
    public void CloseChangeName()
    {
        ChangeNamePanel.SetActive(false);
    }

    void Update()
    {
        // With no recovery timer the label shows "0". Otherwise the current time is truncated to a
        // whole number, so 12.7 displays as "12".
        if (currencyController.enemyRecoveryTime != null)
        {
            timeLabel.text = ((int)currencyController.enemyRecoveryTime.currentTime).ToString() + Config.ConfigString[2603];
        }
        else
        {
            timeLabel.text = "0" + Config.ConfigString[2603];
        }
    }
}
