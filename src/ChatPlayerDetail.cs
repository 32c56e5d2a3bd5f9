/*
 * Fills the player detail card from a ChatPlayerInfo: the level as "Lv." plus the number, the VIP
 * level as "VIP " plus the number, and the icon, combat power and guild name. A null argument
 * leaves every label as it was.
 */
using UnityEngine;

public class ChatPlayerDetail : MonoBehaviour
{
	public UIIcon icon;

	public UILabel label_name;

	public UILabel label_lv;

	public UILabel label_guild;

	public UILabel label_combat;

	public UILabel label_id;

	public UILabel laber_VipLevel;

	public void ViewPlayer(ChatPlayerInfo playerInfo)
	{
		if (playerInfo != null)
		{
			// The shown id passes through FriendController.GetShownId, not the raw player id.
			this.label_id.text = FriendController.GetShownId(playerInfo.playid).ToString();
			this.label_name.text = playerInfo.playername;
			this.label_lv.text = "Lv." + playerInfo.playerLevel.ToString();
			// Resources.Load returns null when nothing is found at "Icon/" + PlayerIconPath +
			// "icon" + iconId, and the "as" cast then sets the texture to null.
			this.icon.icon.mainTexture = (Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + playerInfo.iconId) as Texture);
			this.label_combat.text = playerInfo.fightPower.ToString();
			this.label_guild.text = playerInfo.alliance;
			this.laber_VipLevel.text = "VIP " + playerInfo.VipLevel.ToString();
		}
	}
}
