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
			int num = 0;
			Touch[] touches = Input.touches;
			for (int num2 = touches.Length; num < num2; num++)
			{
				Touch val = touches[num];
				bool num3 = val.phase == TouchPhase.Began;
				if (num3)
				{
					bool num4 = ((GUIElement)pause).HitTest(val.position);
					if (num4)
					{
						StartCoroutine_Auto(Pause());
					}
				}
			}
		}
	}

	public virtual IEnumerator Pause()
	{
		// Pausing is ignored once the game is over.
		bool num = !Crash.game_over;
		if (num)
		{
			pauseMenu.active = true;
			// WaitForSeconds uses scaled time, so the delay has to run before the time scale drops
			// to zero.
			yield return new WaitForSeconds(0.5f);
			Time.timeScale = 0f;
			// The button hides itself, and Resume turns it back on.
			gameObject.active = false;
		}
	}
}
