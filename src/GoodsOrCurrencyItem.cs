/*
 * Shows a RewardData as an icon with an "x"-prefixed count; AnimationStart only plays the turnTen
 * sound.
 */
using UnityEngine;

public class GoodsOrCurrencyItem : MonoBehaviour 
{

	public UIIcon icon;
	public UILabel label_num;
	RewardData data;

	public void SetItemValue(RewardData t_data)
	{
		data = t_data;
		icon.SetIcon(data.GetRewardInfo ());
		label_num.text = "x" + Currency.ToChineseK(data.rewardCount);
	}

	public void AnimationStart()
	{
		MusicManager.instance.Play(AudioConfig.turnTen, null);
	}
}
