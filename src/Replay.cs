/*
 * Restarts the current level when its on-screen button is tapped, playing a click sound first.
 */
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
			Touch[] touches = Input.touches;
			for (int i = 0, count = touches.Length; i < count; i++)
			{
				Touch touch = touches[i];
				if (touch.phase == TouchPhase.Began)
				{
					if (replay.HitTest(touch.position))
					{
						// timeScale carries across level loads, so it is reset here; otherwise a
						// paused game would reload frozen.
						Time.timeScale = 1f;
						ButtonSound();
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
