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
			int num = 0;
			Touch[] touches = Input.touches;
			for (int num2 = touches.Length; num < num2; num++)
			{
				Touch val = touches[num];
				bool num3 = val.phase == TouchPhase.Began;
				if (num3)
				{
					bool num4 = ((GUIElement)dd).HitTest(val.position);
					if (num4)
					{
						ButtonSound();
						// Restores time, which a fuel-out leaves at 0, before leaving for the menu.
						Time.timeScale = 1f;
						// Loads the scene by name, so "MainMenu" must be in the build.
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
