using System;
using UnityEngine;

[Serializable]
public class Replay : MonoBehaviour
{
	public GUITexture replay;

	public Texture2D[] replay_tex;

	public AudioClip clickSound;

	[NonSerialized]
	public static bool is_restart;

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
					bool num4 = ((GUIElement)replay).HitTest(val.position);
					if (num4)
					{
						// Time scale persists across scene loads, so it is reset before reloading
						// after a pause.
						Time.timeScale = 1f;
						ButtonSound();
						// Reloads the current scene from the start.
						Application.LoadLevel(Application.loadedLevel);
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
