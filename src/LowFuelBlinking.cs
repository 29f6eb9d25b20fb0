/*
 * Makes this object's GUITexture blink. From Start, Bliking runs at once and then every two
 * seconds, and while the object is active each call fades the texture's alpha from 1 to 0 over two
 * seconds.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class LowFuelBlinking : MonoBehaviour
{

    public virtual void Start()
    {
        Main();
    }

    public virtual IEnumerator Fade(float startLevel, float endLevel, float duration)
    {
        float speed = 1.0f / duration;
        float t = 0;

        while (t < 1.0f)
        {
            var _local_color = gameObject.guiTexture.color;
            _local_color.a = Mathf.Lerp(startLevel, endLevel, t);
            gameObject.guiTexture.color = _local_color;
            yield return null;
            // With a duration of 2, t grows by 0.5 per second. The loop stops before t reaches 1,
            // so the last alpha set may sit just above 0.
            t += Time.deltaTime * speed;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Bliking()
    {
        if (gameObject.active)
            StartCoroutine(this.Fade(1.0f, 0, 2.0f));
    }

    public virtual void Main()
    {
        // Start calls this to set up the blinking repeat.
        InvokeRepeating("Bliking", 0f, 2f);
    }
}
