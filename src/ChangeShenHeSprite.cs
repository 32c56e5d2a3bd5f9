/*
 * On start, sets the attached UISprite to shenHeSpriteName when AccountControl.isExamineMode is
 * on, or to normalSpriteName otherwise, and resizes it to that sprite; without a UISprite nothing
 * changes.
 */
using UnityEngine;

public class ChangeShenHeSprite : MonoBehaviour {

    public string normalSpriteName;
    public string shenHeSpriteName;
	void Start () {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite)
        {
            if (AccountControl.isExamineMode)
            {
                sprite.spriteName = shenHeSpriteName;
            }
            else
            {
                sprite.spriteName = normalSpriteName;
            }
            sprite.MakePixelPerfect();
        }
	}
}
