using System;
using UnityEngine;

/// <summary>
/// A horizontal swipe band: a drag that starts inside the mouse rect (GUI coordinates, y from the
/// top) changes value by one for each partWidth dragged, right raises, within 0..maxValue; a tap on
/// the left or right edge strip steps it down or up. From Setup on, smoothValue follows value every
/// frame.
/// </summary>
[Serializable]
public class SwipeControl : MonoBehaviour
{
	public int value;

	public int maxValue = 10;

	public float partWidth = 100f;

	public float smoothValue;

	public float smoothSpeed = 8f;

	private Rect mouseRect;

	private Rect leftEdgeRect;

	private Rect rightEdgeRect;

	private bool isSetUp;

	private bool swiping;

	private bool moved;

	private float startX;

	private int startValue;

	public virtual void SetMouseRect(Rect rect)
	{
		mouseRect = rect;
	}

	public virtual void CalculateEdgeRectsFromMouseRect()
	{
		// Each edge strip is half a part wide and as tall as the band.
		leftEdgeRect = new Rect(mouseRect.x, mouseRect.y, partWidth * 0.5f, mouseRect.height);
		rightEdgeRect = new Rect(mouseRect.x + mouseRect.width - partWidth * 0.5f, mouseRect.y, partWidth * 0.5f, mouseRect.height);
	}

	public virtual void Setup()
	{
		value = Mathf.Clamp(value, 0, maxValue);
		smoothValue = value;
		isSetUp = true;
	}

	public virtual void Update()
	{
		// Takes no input until Setup.
		if (!isSetUp)
			return;
		// Touches drive the mouse calls too, so one path serves both.
		Vector2 point = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		if (Input.GetMouseButtonDown(0) && mouseRect.Contains(point))
		{
			swiping = true;
			moved = false;
			startX = point.x;
			startValue = value;
		}
		else if (swiping && Input.GetMouseButton(0))
		{
			int parts = (int)((point.x - startX) / partWidth);
			moved = moved || parts != 0;
			value = Mathf.Clamp(startValue + parts, 0, maxValue);
		}
		else if (swiping && Input.GetMouseButtonUp(0))
		{
			swiping = false;
			if (!moved && leftEdgeRect.Contains(point))
				value = Mathf.Clamp(value - 1, 0, maxValue);
			else if (!moved && rightEdgeRect.Contains(point))
				value = Mathf.Clamp(value + 1, 0, maxValue);
		}
		smoothValue = Mathf.Lerp(smoothValue, value, Time.deltaTime * smoothSpeed);
	}
}
