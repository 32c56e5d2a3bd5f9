/*
 * Turns a horizontal swipe into page changes. Update records the press point and the latest drag
 * point from a single touch or the left mouse button, and on release PageTurning compares the two.
 * A mostly horizontal move longer than 50 units sends PageUp (rightward) or PageDown (leftward) to
 * this GameObject through SendMessage and plays the drag sound. Input is ignored while the options
 * object is active.
 */
using UnityEngine;
using Util;

//地图滑动类

public class DragPage : MonoBehaviour
{
	public GameObject options;
	Vector2 touchDownPoint;
	Vector2 touchUpPoint;
	/// <summary>
	/// Set only once a move has been seen, so a press and release with no drag turns no page.
	/// </summary>
	bool isTouch = false;

	void Start()
	{
	}
	//if touch up the horizontal slide distance>50f,page turn up&down
	void Update()
	{
		if (options && options.activeSelf)
			return;
		
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
		case RuntimePlatform.WP8Player:
			{
				// Only exactly one touch counts; two-finger input is ignored entirely.
				if (Input.touchCount == 1)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						touchDownPoint = Input.GetTouch(0).position;	
					}
					else if (Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						touchUpPoint = Input.GetTouch(0).position;
						isTouch = true;
					}
					else if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						PageTurning();
						isTouch = false;
					}
				}
				break;
			}
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.WindowsWebPlayer:
		case RuntimePlatform.WindowsEditor:
			{
				if (Input.GetMouseButtonDown(0))
				{
					touchDownPoint = Input.mousePosition;	
				}
				else if (Input.GetMouseButton(0))
				{
					touchUpPoint = Input.mousePosition;
					isTouch = true;
				}
				else if (Input.GetMouseButtonUp(0))
				{
					PageTurning();
					isTouch = false;
				}
				break;
			}
		default:break;
		}
	}

	void PageTurning()
	{
		if (isTouch)
		{
			// Horizontal distance must beat vertical: from (100,100) to (180,140) the x delta 80
			// wins and, being over 50, sends PageUp; to (180,200) the y delta 100 wins and nothing
			// happens.
			if (Mathf.Abs(touchUpPoint.x - touchDownPoint.x) > Mathf.Abs(touchUpPoint.y - touchDownPoint.y))
			{ 
				if (touchUpPoint.x > touchDownPoint.x + 50f)
				{					
					if (touchUpPoint.x - touchDownPoint.x >= 50f)
					{
						gameObject.SendMessage("PageUp", gameObject, SendMessageOptions.DontRequireReceiver);
						MusicManager.instance.Play(AudioConfig.DragPage, null);
					}
				}
				else if (touchUpPoint.x < touchDownPoint.x - 50f)
				{
					if (touchDownPoint.x - touchUpPoint.x >= 50f)
					{
						gameObject.SendMessage("PageDown", gameObject, SendMessageOptions.DontRequireReceiver);
						MusicManager.instance.Play(AudioConfig.DragPage, null);
					}
				} 
			}
			
			// Both points are cleared after every checked gesture, even when no page turned.
			touchDownPoint = Vector2.zero;
			touchUpPoint = Vector2.zero;				
		}
	}
}
