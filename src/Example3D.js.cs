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
		for (int num = 0; num < swipeCtrl.Length; num++)
		{
			Vector3 val = Camera.main.WorldToScreenPoint(swipeCtrl[num].transform.position);
			// y is flipped because screen space starts at the bottom and GUI rects start at the
			// top.
			Rect val2 = (mouseRect[num] = new Rect(val.x, (float)Screen.height - val.y, 0f, 0f));
		}
		// Each rect's height is the gap to the next control. The last reuses the previous height,
		// and a lone control gets the full screen height. The loop increment always sets width to
		// the full screen width.
		for (int num2 = 0; num2 < swipeCtrl.Length; mouseRect[num2].width = Screen.width, num2++)
		{
			bool num3 = swipeCtrl.Length > num2 + 1;
			if (num3)
			{
				mouseRect[num2].height = mouseRect[num2 + 1].y - mouseRect[num2].y;
				continue;
			}
			bool num4 = num2 - 1 >= 0;
			if (num4)
			{
				mouseRect[num2].height = mouseRect[num2 - 1].height;
			}
			else
			{
				mouseRect[num2].height = Screen.height;
			}
		}
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < swipeCtrl.Length; i++)
		{
			// Centres the rect on the control. A negative x becomes 1, e.g. a point at 300 with
			// width 800 gives -100 and then 1.
			mouseRect[i].x -= mouseRect[i].width * 0.5f;
			bool num5 = !(mouseRect[i].x >= 0f);
			if (num5)
			{
				mouseRect[i].x = 1f;
			}
			bool num6 = !(mouseRect[i].width <= (float)Screen.width);
			if (num6)
			{
				mouseRect[i].width = Screen.width - 2;
			}
			mouseRect[i].y -= mouseRect[i].height * 0.5f;
			swipeCtrl[i].partWidth = (float)Screen.width * 0.3f;
			swipeCtrl[i].maxValue = 10;
			swipeCtrl[i].SetMouseRect(mouseRect[i]);
			swipeCtrl[i].CalculateEdgeRectsFromMouseRect();
			swipeCtrl[i].Setup();
		}
	}

	public virtual void Update()
	{
		for (int num = 0; num < swipeCtrl.Length; num++)
		{
			// smoothValue maps to yaw, e.g. 0.5 gives 45°.
			float num2 = swipeCtrl[num].smoothValue * 90f;
			Vector3 val = swipeCtrl[num].transform.eulerAngles;
			float num3 = (val.y = num2);
			Vector3 vector = (swipeCtrl[num].transform.eulerAngles = val);
		}
	}
}
