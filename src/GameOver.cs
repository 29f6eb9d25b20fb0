/*
 * Hides its GUI object on start and receives the SetTitle message that Crash and Healthbar send by
 * name, setting the title text at size 32.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOver : MonoBehaviour
{

    public GameObject gui;

    public GUIText titleText;

    public virtual void Start()
    {
        this.gui.active = false;
    }

    public virtual void SetTitle(string title)
    {
        titleText.text = title;
        titleText.fontSize = 32;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
