using System;
using UnityEngine;

/// <summary>
/// HUD speedometer: the car scripts write the front-left wheel rpm into speed, and OnGUI draws the
/// dial with the needle turned about its centre by anglePerRpm degrees for each rpm.
/// </summary>
[Serializable]
public class Speedo : MonoBehaviour
{
    [NonSerialized]
    public static float speed;

    public Texture dialTexture;

    public Texture needleTexture;

    public Vector2 dialPos;

    public float anglePerRpm = 0.2f;

    public virtual void OnGUI()
    {
        Rect dialRect = new Rect(dialPos.x, dialPos.y, dialTexture.width, dialTexture.height);
        GUI.DrawTexture(dialRect, dialTexture);
        Vector2 centre = new Vector2(dialRect.x + dialRect.width / 2, dialRect.y + dialRect.height / 2);
        // Turns the GUI for the needle alone, then back.
        GUIUtility.RotateAroundPivot(speed * anglePerRpm, centre);
        GUI.DrawTexture(dialRect, needleTexture);
        GUIUtility.RotateAroundPivot(-speed * anglePerRpm, centre);
    }
}
