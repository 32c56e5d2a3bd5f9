/*
 * Fills one reward slot from an untyped object. A Currency shows a sprite, while a BackpackData or
 * RewardData shows an icon, and each sets the count text through Currency.ToChineseK. When the
 * optional CurrencyLabel is assigned, prestige and feat currencies show their name as text in
 * place of the image. An object of any other type leaves the slot as it was, apart from hiding
 * CurrencyLabel.
 */
using UnityEngine;

public class CurrencyOrItemLabel : MonoBehaviour
{
	public UISprite sprite;
	
	public UIIcon icon;

	public UILabel num;
	
	public UILabel CurrencyLabel;
	
	public void SetItem(object obj)
	{
		// Hiding the label first means a slot reused after a prestige or feat entry doesn't keep
		// the old name text.
		if (CurrencyLabel)
		{
			NGUITools.SetActive(CurrencyLabel.gameObject, false);
		}
		
		if (obj is Currency)
		{
			NGUITools.SetActive(sprite.gameObject, true);
			NGUITools.SetActive(icon.gameObject, false);
			Currency cInfo = (Currency)obj;						
			sprite.spriteName = cInfo.spriteName;
			sprite.MakePixelPerfect();
			num.text = Currency.ToChineseK(cInfo.restAmount);

			if (CurrencyLabel)
			{
				NGUITools.SetActive(CurrencyLabel.gameObject, false);
				NGUITools.SetActive(sprite.gameObject, true);
				if (cInfo.type == Currency.CURRENCY_TYPE.PRESTIGE || cInfo.type == Currency.CURRENCY_TYPE.FEAT)
				{
					NGUITools.SetActive(CurrencyLabel.gameObject, true);
					CurrencyLabel.text = cInfo.ChineseName;
					NGUITools.SetActive(sprite.gameObject, false);
				}
			}			
		}
		else if (obj is BackpackData)
		{
			NGUITools.SetActive(sprite.gameObject, false);
			NGUITools.SetActive(icon.gameObject, true);
			BackpackData bInfo = (BackpackData)obj;			
			icon.SetIcon(bInfo);			
			num.text = Currency.ToChineseK(bInfo.num);
		}
		else if (obj is RewardData)
		{
			RewardData rInfo = (RewardData)obj;			
			NGUITools.SetActive(sprite.gameObject, false);
			NGUITools.SetActive(icon.gameObject, true);

			bool isGetDefaultIcon = true;
			// GetRewardInfo is called again for each check and cast rather than stored; only a
			// Currency result can take the text path.
			if (CurrencyLabel && rInfo.GetRewardInfo() is Currency)
			{
				if (((Currency)rInfo.GetRewardInfo()).type == Currency.CURRENCY_TYPE.PRESTIGE || ((Currency)rInfo.GetRewardInfo()).type == Currency.CURRENCY_TYPE.FEAT)
				{
					NGUITools.SetActive(CurrencyLabel.gameObject, true);
					CurrencyLabel.text = ((Currency)rInfo.GetRewardInfo()).ChineseName;
					NGUITools.SetActive(icon.gameObject, false);
					isGetDefaultIcon = false;
				}
			}

			// Reached only when the text path didn't apply, so prestige and feat rewards keep the
			// icon hidden and unset.
			if (isGetDefaultIcon)
			{
				icon.SetIcon(rInfo.GetRewardInfo());
			}
						
			num.text = Currency.ToChineseK(rInfo.rewardCount);
		}
	}

}
