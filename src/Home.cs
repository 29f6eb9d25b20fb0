/*
 * Watches touches only. A touch that begins on the home button plays a click, sets the time scale
 * back to 1 and loads the MainMenu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class Home : MonoBehaviour
{

    public GUITexture home;

    public Texture2D[] home_tex;

    public AudioClip clickSound;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            var touches = Input.touches;
            for (int i = 0, count = touches.Length; i < count; i++)
            {
                var touch = touches[i];

                if (touch.phase == TouchPhase.Began)
                {
                    if (home.HitTest(touch.position))
                    {
                        ButtonSound();
						// The reset comes first because the fuel-out and level-complete paths
						// leave the time scale at 0, and that global value carries into the next
						// scene.
						Time.timeScale = 1;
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

    public virtual void Main()
    {
    }
}
