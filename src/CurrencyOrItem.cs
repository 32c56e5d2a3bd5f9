/*
 * Fills one NGUI slot from a Currency, a BackpackData or a RewardData passed as object. Currencies
 * show their small sprite and a shortened amount, with a few kinds swapping the sprite for a bold
 * text label; backpack items show their icon and count; rewards show only a name-and-count label.
 * Any other object gets only the reset done at the start of SetItem.
 */
using UnityEngine;

public class CurrencyOrItem : MonoBehaviour
{
	public UISprite sprite;
	public UIIcon icon;
	public UILabel CurrencyLabel;
	public UILabel label_count;
	public UILabel label_name;

	public void SetItem(object obj) {
		// Resets what a previous call may have changed: the count is shown, the name and currency
		// labels are hidden.
		label_count.gameObject.SetActive (true);
		if (label_name) {
			label_name.gameObject.SetActive (false);
		}
        if (CurrencyLabel)
        {
            NGUITools.SetActive(CurrencyLabel.gameObject, false);
        }
		if (obj is Currency) {
			if(icon)	{
				NGUITools.SetActive(icon.gameObject, false);
			}
			Currency currency = (Currency)obj;
			if(sprite)	{
				NGUITools.SetActive(sprite.gameObject, true);
				// The sprite name comes from Currency.spriteName, and MakePixelPerfect resizes the
				// sprite to match its image.
				sprite.spriteName = currency.spriteName;
				sprite.MakePixelPerfect();	
			}
			if(label_count) {
				// Amounts go through Currency.ToChineseK, so 1500 shows as "1.5K" outside Chinese
				// and Korean.
				label_count.text = Currency.ToChineseK(currency.restAmount);
			}
            if (CurrencyLabel)
            {
                if (CurrencyLabel)
                {
                    NGUITools.SetActive(CurrencyLabel.gameObject, false);
                }
                if (sprite)
                {
                    NGUITools.SetActive(sprite.gameObject, true);
                }

                // PRESTIGE, EXP and FEAT replace the sprite with a bold label from
                // Config.ConfigString, "[b]" being NGUI bold markup; the swap happens only when
                // CurrencyLabel is assigned.
                if (currency.type == Currency.CURRENCY_TYPE.PRESTIGE)
                {
                    if (CurrencyLabel)
                    {
                        NGUITools.SetActive(CurrencyLabel.gameObject, true);
                        CurrencyLabel.GetComponent<UILabel>().text = "[b]" + Config.ConfigString[167];
                    }
                    if (sprite)
                    {
                        NGUITools.SetActive(sprite.gameObject, false);
                    }
                }
                else if (currency.type == Currency.CURRENCY_TYPE.EXP)
                {
                    if (CurrencyLabel)
                    {
                        NGUITools.SetActive(CurrencyLabel.gameObject, true);
                        CurrencyLabel.GetComponent<UILabel>().text = "[b]" + Config.ConfigString[1009];
                    }
                    if (sprite)
                    {
                        NGUITools.SetActive(sprite.gameObject, false);
                    }
                }
                else if (currency.type == Currency.CURRENCY_TYPE.FEAT)
                {
                    if (CurrencyLabel)
                    {
                        NGUITools.SetActive(CurrencyLabel.gameObject, true);
                        CurrencyLabel.GetComponent<UILabel>().text = "[b]" + Config.ConfigString[2510];
                    }
                    if (sprite)
                    {
                        NGUITools.SetActive(sprite.gameObject, false);
                    }
                }
               
            }
		} else if (obj is BackpackData) {
			if(sprite)	{
				NGUITools.SetActive(sprite.gameObject, false);
			}
			BackpackData backpackData = (BackpackData)obj;
			if(icon) {
				NGUITools.SetActive(icon.gameObject, true);
				icon.SetIcon(backpackData);
			}
			if(label_count) {
				label_count.text = Currency.ToChineseK(backpackData.num);
			}
		} else if(obj is RewardData) {
			RewardData rewardData = (RewardData)obj;
			// Rewards are drawn only when label_name is assigned, and every other widget is hidden
			// first.
			if(label_name) {
				NGUITools.SetActive(sprite.gameObject, false);
				NGUITools.SetActive(icon.gameObject, false);
				NGUITools.SetActive(CurrencyLabel.gameObject, false);
				label_count.gameObject.SetActive(false);
				if(rewardData.GetRewardInfo() is BackpackInfo) {
					label_name.gameObject.SetActive(true);
					// Only BackpackInfo and OfficerInfo rewards get text, the name followed by "x"
					// and the count, such as "x3"; other reward info types leave the slot blank.
					label_name.text = ((BackpackInfo)rewardData.GetRewardInfo()).name + "x" + rewardData.rewardCount;
				} else if(rewardData.GetRewardInfo() is OfficerInfo) {
					label_name.gameObject.SetActive(true);
					label_name.text = ((OfficerInfo)rewardData.GetRewardInfo()).name + "x" + rewardData.rewardCount; 
				}
			}
		}
	}
} 
