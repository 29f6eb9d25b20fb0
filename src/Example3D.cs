/*
 * Turns each swipe control's on-screen position into a touch rectangle around it, then configures
 * the control. After that it turns the control's object to face the way the control's value
 * points. Start runs as a coroutine: rectangles are measured first and only passed to the controls
 * after a half-second wait.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;

[Serializable]
public class Example3D : MonoBehaviour
{
	public SwipeControl[] swipeCtrl;

	private Rect[] mouseRect;

	public virtual IEnumerator Start()
	{
		mouseRect = new Rect[swipeCtrl.Length];
		for (int i = 0; i < swipeCtrl.Length; i++)
		{
			Vector3 screenPos = Camera.main.WorldToScreenPoint(swipeCtrl[i].transform.position);
			// WorldToScreenPoint measures y from the bottom of the screen, but the rect is
			// measured from the top, so y is flipped; e.g. screen y 450 on a 600-pixel screen
			// gives 150.
			mouseRect[i] = new Rect(screenPos.x, Screen.height - screenPos.y, 0f, 0f);
		}
		// The increment step sets full screen width after every pass, including passes that leave
		// early through continue.
		for (int i = 0; i < swipeCtrl.Length; mouseRect[i].width = Screen.width, i++)
		{
			if (swipeCtrl.Length > i + 1)
			{
				// Each rect's height is the gap down to the next control's y, so the controls must
				// be listed from top to bottom. The last one reuses the previous height, and a
				// lone control gets the full screen height.
				mouseRect[i].height = mouseRect[i + 1].y - mouseRect[i].y;
				continue;
			}
			if (i - 1 >= 0)
			{
				mouseRect[i].height = mouseRect[i - 1].height;
			}
			else
			{
				mouseRect[i].height = Screen.height;
			}
		}
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < swipeCtrl.Length; i++)
		{
			// Centres the rect on the control's point. For example, a point at x 300 on an
			// 800-wide screen gives 300 − 400 = −100, which is then pulled back to 1.
			mouseRect[i].x -= mouseRect[i].width * 0.5f;
			if (mouseRect[i].x < 0f)
			{
				mouseRect[i].x = 1f;
			}
			if (mouseRect[i].width > Screen.width)
			{
				mouseRect[i].width = Screen.width - 2;
			}
			mouseRect[i].y -= mouseRect[i].height * 0.5f;
			swipeCtrl[i].partWidth = Screen.width * 0.3f;
			swipeCtrl[i].maxValue = 10;
			swipeCtrl[i].SetMouseRect(mouseRect[i]);
			swipeCtrl[i].CalculateEdgeRectsFromMouseRect();
			swipeCtrl[i].Setup();
		}
	}

	public virtual void Update()
	{
		for (int i = 0; i < swipeCtrl.Length; i++)
		{
			// smoothValue is scaled so one unit is a quarter turn; e.g. 2 gives a yaw of 180°.
			float yaw = swipeCtrl[i].smoothValue * 90f;
			Vector3 angles = swipeCtrl[i].transform.eulerAngles;
			angles.y = yaw;
			swipeCtrl[i].transform.eulerAngles = angles;
		}
	}
}
