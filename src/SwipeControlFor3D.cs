using System;
using UnityEngine;

/// <summary>
/// The swipe control under the name Example3D2 asks for; nothing else sets it up, so it sets itself
/// up over the whole screen.
/// </summary>
[Serializable]
public class SwipeControlFor3D : SwipeControl
{
	public virtual void Start()
	{
		SetMouseRect(new Rect(0f, 0f, Screen.width, Screen.height));
		CalculateEdgeRectsFromMouseRect();
		Setup();
	}
}
