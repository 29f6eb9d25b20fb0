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
			int num = 0;
			Touch[] touches = Input.touches;
			for (int num2 = touches.Length; num < num2; num++)
			{
				Touch val = touches[num];
				bool num3 = val.phase == TouchPhase.Began;
				if (num3)
				{
					bool num4 = ((GUIElement)resume).HitTest(val.position);
					if (num4)
					{
						ButtonSound();
						// Undoes the pause's zero time scale and shows the pause button again,
						// which deactivates itself when pressed.
						Time.timeScale = 1f;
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
