/*
 * Returns to the MainMenu scene when its on-screen button is tapped, with a click sound.
 */
using System;
using UnityEngine;

[Serializable]
public class back : MonoBehaviour
{
	public GUITexture dd;

	public Texture2D[] back_tex;

	public AudioClip clickSound;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch[] touches = Input.touches;
			// Only touches in their Began phase count, so holding a finger on the button does not
			// trigger it again.
			for (int i = 0, count = touches.Length; i < count; i++)
			{
				Touch touch = touches[i];
				if (touch.phase == TouchPhase.Began)
				{
					if (dd.HitTest(touch.position))
					{
						ButtonSound();
						// Restores time, which a fuel-out leaves at 0, before leaving for the menu.
						Time.timeScale = 1f;
						Application.LoadLevel("MainMenu");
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
