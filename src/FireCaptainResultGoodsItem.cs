/*
 * Shows one result entry, either a Currency or a BackpackData, as an icon with a "name x count"
 * label, and keeps the object so that Show can open a detail tip, which only backpack items get.
 */
using UnityEngine;

public class FireCaptainResultGoodsItem : MonoBehaviour {
	
	private object mObj;
	
	public UISprite sprite;
	
	public UIIcon icon;
	
	public UILabel nameLabel;
	
	public void SetItem(object obj)
	{
		mObj = obj;
		if (obj is Currency)
		{
			NGUITools.SetActive(sprite.gameObject, false);
			NGUITools.SetActive(icon.gameObject, true);
			Currency cInfo = (Currency)obj;
			icon.SetIcon(cInfo);			
			nameLabel.text = cInfo.ChineseName + " x " + cInfo.restAmount;
		}
		else if (obj is BackpackData)
		{
			NGUITools.SetActive(sprite.gameObject, false);
			NGUITools.SetActive(icon.gameObject, true);
			BackpackData bInfo = (BackpackData)obj;			
			icon.SetIcon(bInfo);
			
			// A count of zero or below drops the " x " suffix, showing the name alone.
			if (bInfo.num > 0)
				nameLabel.text = bInfo.GetInfo().name + " x " + bInfo.num;
			else
				nameLabel.text = bInfo.GetInfo().name;
			
		}
	}
	
	public void Show()
	{
		if (mObj is BackpackData)
		{
			BackpackData binfo = (BackpackData)mObj;
			TipManager.GetInstance().ShowAllGoodsDetailTip(binfo.GetInfo());
		}
	}	
}
