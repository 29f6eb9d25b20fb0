/*
 * Draws and drains the fuel gauge, whose width is the static healthWidth that increaseHealth
 * refills. On each unpaused frame before game over, Update lowers the width by 0.1 down to about
 * -8 and picks a green, yellow or red texture with a matching low-fuel warning. Below -8, LowFuel
 * halves the time scale. If fuel is still out after the wait, it freezes time and ends the game
 * with "Fuel Out".
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Healthbar : MonoBehaviour
{

    public Texture yellowTexture;

    public Texture redTexture;

    public Texture greenTexture;

    public Texture foregroundTexture;

    public Texture frameTexture;

    public int healthHeight;

    public int healthMarginLeft;

    public int healthMarginTop;

    public int frameWidth;

    public int frameHeight;

    public int frameMarginLeft;

    public int frameMarginTop;

    [NonSerialized]
    public static float healthWidth = 199;

    public GameObject lowFuel;

    public GameObject fuelOut;

    private GameObject guiHealth;

    private bool lowFuelRunning;

    public Healthbar()
    {
        healthHeight = 30;
        healthMarginLeft = 41;
        healthMarginTop = 38;
        frameWidth = 266;
        frameHeight = 65;
        frameMarginLeft = 10;
        frameMarginTop = 10;
    }

    public virtual void Start()
    {
        guiHealth = GameObject.Find("GUI Health");
        // Static values survive scene loads, so the full width of 199 is restored on each start.
        healthWidth = 199;
    }

    public virtual void OnGUI()
    {
        // The drawn width adds healthMarginLeft to healthWidth, so an empty gauge at -8 is still
        // drawn 33 pixels wide.
        GUI.DrawTexture(new Rect(healthMarginLeft, healthMarginTop, (healthWidth + healthMarginLeft), healthHeight), foregroundTexture, ScaleMode.ScaleAndCrop, true, 0);
        GUI.DrawTexture(new Rect(frameMarginLeft, frameMarginTop, frameMarginLeft + frameWidth, frameMarginTop + frameHeight), frameTexture, ScaleMode.ScaleToFit);
    }

    public virtual void Update()
    {
        reduceHealth();

        if (healthWidth > 100)
        {
            foregroundTexture = greenTexture;
            lowFuel.active = false;
        }

        // A width of exactly 100 or exactly 10 matches no branch, so the texture and warning from
        // the previous frame stay.
        if (healthWidth < 100 && healthWidth > 10)
        {
            foregroundTexture = yellowTexture;
            lowFuel.active = false;
        }
        if (healthWidth < 10 && healthWidth > -8)
        {
            foregroundTexture = redTexture;
            lowFuel.active = true;
        }

        // While below -8, Update starts one LowFuel run at a time until the fuel-out ends the run.
        if (healthWidth < -8 && !Crash.game_over && !lowFuelRunning)
            StartCoroutine(LowFuel());
    }

    public virtual IEnumerator LowFuel()
    {
        lowFuelRunning = true;
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = .5f;
        // WaitForSeconds runs on scaled time, so at a time scale of 0.5 this two-second wait takes
        // about four real seconds.
        yield return new WaitForSeconds(2f);
        // If refuelling lifts the width back above -8 during the wait, normal time is restored
        // instead.
        if (healthWidth < -8)
        {
            Time.timeScale = 0f;
            fuelOut.active = true;
            lowFuel.active = false;
            Crash.game_over = true;
            GameObject.Find("GameOver").SendMessage("SetTitle", "Fuel Out");
        }
        else
            Time.timeScale = 1f;
        lowFuelRunning = false;
    }

    public virtual void reduceHealth()
    {
        if (!Crash.game_over && Time.timeScale > 0)
        {
            if (healthWidth > -8)
                healthWidth -= .1f;
        }
    }

    public virtual void increaseHealth()
    {
        if (healthWidth < 199)
            healthWidth += 1;
    }

    public virtual void Main()
    {
    }
}
