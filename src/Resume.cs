/*
 * Unpauses the game when its on-screen button is tapped. It restores normal time, hides the pause
 * menu and shows the pause button again.
 */
using System;
using UnityEngine;

[Serializable]
public class Resume : MonoBehaviour
{
	public GUITexture resume;

	public Texture2D[] reesume_tex;

	public AudioClip clickSound;

	public GameObject pauseMenu;

	public GameObject pauseBtn;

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
					if (resume.HitTest(touch.position))
					{
						ButtonSound();
						Time.timeScale = 1f;
						// This undoes what pauseButton.Pause did: the menu it showed is hidden and
						// the button object it deactivated comes back.
						pauseMenu.active = false;
						pauseBtn.active = true;
					}
				}
			}
		}
	}

	public virtual void ButtonSound()
	{
		audio.PlayOneShot(clickSound);
	}
}
