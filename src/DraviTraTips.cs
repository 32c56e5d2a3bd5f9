/*
 * NGUI tip popup that shows a text and, when clicked or closed, destroys itself and refreshes the
 * current panel; OkToBding instead sets GameManager.isBdingTips and starts goToBdingFBaccount on
 * DraviTraBdingFaceBook.
 */
using UnityEngine;

public class DraviTraTips : MonoBehaviour {

	public string contents;
	public float restTime;
	public UILabel contentLabel;
	public UISprite background;
	public BoxCollider boxcollider;
	// Use this for initialization
	void Start () {
		restTime = Config.Float_Tip_Lasts_Time;
		// The large collider extends the click area far beyond the visible tip, so clicks around
		// it also reach OnClick.
		boxcollider.size=new Vector3(3000,3000,1);
	
	}

	public void SetContents(string con)
	{
		contents = con;
		contentLabel.text = contents;
	}

	void OnClick()
	{

		NGUITools.Destroy (this.gameObject);
		PanelManager.GetInstance ().RefrushCurrentPanel ();
	}


	public void ClosePanel()
	{
		NGUITools.Destroy (this.gameObject);
		PanelManager.GetInstance ().RefrushCurrentPanel ();
	}

	public void OkToBding()
	{
		GameManager.GetInstance ().isBdingTips = true;
		NGUITools.Destroy (this.gameObject);
		DraviTraBdingFaceBook.Getinstance ().goToBdingFBaccount ();
	}


}
