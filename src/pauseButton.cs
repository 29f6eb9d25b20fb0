/*
 * Pauses the game when its on-screen button is tapped, unless Crash.game_over is set. The pause
 * menu appears at once, and time is frozen half a second later.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class pauseButton : MonoBehaviour
{
	public GUITexture pause;

	public Texture2D[] pause_tex;

	public AudioClip click;

	public GameObject pauseMenu;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch[] touches = Input.touches;
			for (int i = 0, count = touches.Length; i < count; i++)
			{
				Touch touch = touches[i];
				if (touch.phase == TouchPhase.Began)
				{
					if (pause.HitTest(touch.position))
					{
						StartCoroutine(Pause());
					}
				}
			}
		}
	}

	public virtual IEnumerator Pause()
	{
		if (!Crash.game_over)
		{
			pauseMenu.active = true;
			// The wait runs in scaled time while the game is still running, so the menu shows
			// before play stops.
			yield return new WaitForSeconds(0.5f);
			Time.timeScale = 0f;
			// The button hides itself; Resume re-enables it through its pauseBtn reference.
			gameObject.active = false;
		}
	}
}
