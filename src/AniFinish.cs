using UnityEngine;

/// <summary>
/// Hides the object once its sprite animation stops playing, so a one-shot effect removes itself.
/// </summary>
public class AniFinish : MonoBehaviour {

    UISpriteAnimation spriteAni;

	// Use this for initialization
	void Start () {
        spriteAni = this.GetComponent<UISpriteAnimation>();	
	}

	// Update is called once per frame
	void Update () {
        if (spriteAni != null && !spriteAni.isPlaying)
        {
            // The animation is disabled before the object so it does not run again when
            // reactivated.
            spriteAni.enabled = false;
            gameObject.SetActive(false);
        }
	}
}
