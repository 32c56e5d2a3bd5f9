/*
 * Labels a map node with its description, turning literal backslash-n sequences into line breaks;
 * a click makes this map the controller's shown map and then asks the map panel to display its
 * text.
 */
using UnityEngine;
using System.Collections;

public class GuanKaNoteItem : MonoBehaviour {
	
	public UILabel nodeLabel;
	public GuankaMapInfo guanka;
	public Animation ani;
	public UISprite Bg_Line;

	private GuankaController guankaController
	{
		get {return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;}
	}

	public void SetItem(GuankaMapInfo tGuanka)
	{
		guanka = tGuanka;
		nodeLabel.text = guanka.describe.Replace("\\n", "\n");
	}
	
	public IEnumerator PlayNodeAnimation()
	{
		ani.Play();
		yield break;
	}
	
	void OnClick()
	{	
		guankaController.CurShowMapInfo = guanka;
		GuankaMapPanel.GetInstance().ShowDesText();
	}
}
