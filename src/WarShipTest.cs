using UnityEngine;

/// <summary>
/// Holds scene references and a font in the inspector only; Start and Update do nothing.
/// </summary>
public class WarShipTest : MonoBehaviour
{
    public GameObject rootObj;
    public GameObject smokeObj;
    public GameObject root2Obj;

    public Font font;

	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
