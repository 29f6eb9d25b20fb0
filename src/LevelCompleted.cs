/*
 * Shows the level-complete screen. Start hides the GUI object and compares PlayerCar_Script.timer
 * with the best time stored under "min"/"sec" plus currLevel. It saves the new time when it counts
 * as better and writes both times into the text fields. Half a second later it freezes the game by
 * setting the time scale to 0.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class LevelCompleted : MonoBehaviour
{

    [NonSerialized]
    public static int star;

    public GameObject gui;

    public GUIText yourTime;

    public GUIText bestTimeTxt;

    public string bestTimeThisLevel;

    public PlayerCar_Script playerScript;

    public int currLevel;

    public virtual IEnumerator Start()
    {
        this.gui.active = false;
        CalculateBestTime();
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0f;
    }

    public virtual void Update()
    {
    }

    public virtual void CalculateBestTime()
    {
        int _savedMinute = PlayerPrefs.GetInt("min" + currLevel);
        int _savedSec = PlayerPrefs.GetInt("sec" + currLevel);
        // timer is in seconds: a value of 125.7 gives _min 2 and _sec 5.
        int _min = (int) Mathf.Floor(PlayerCar_Script.timer / 60);
        int _sec = (int) (PlayerCar_Script.timer % 60);

        // First Time Complete
        if (_savedMinute == 0 && _savedSec == 0 || _min < _savedMinute)
        {
            PlayerPrefs.SetInt("min" + currLevel, _min);
            PlayerPrefs.SetInt("sec" + currLevel, _sec);
            _savedMinute = _min;
            _savedSec = _sec;
        }
        else
        {
            if (_min == _savedMinute && _sec <= _savedSec)
            {
                PlayerPrefs.SetInt("min" + currLevel, _min);
                PlayerPrefs.SetInt("sec" + currLevel, _sec);
                _savedMinute = _min;
                _savedSec = _sec;
            }
            else if (_min < _savedMinute && _sec <= _savedSec)
            {
                PlayerPrefs.SetInt("min" + currLevel, _min);
                PlayerPrefs.SetInt("sec" + currLevel, _sec);
                _savedMinute = _min;
                _savedSec = _sec;
            }
        }

        string _best = _savedMinute.ToString("00") + ":" + _savedSec.ToString("00");
        string _current = _min.ToString("00") + ":" + _sec.ToString("00");
		bestTimeTxt.text = "Best Time              " + _best;
	
        yourTime.text = "Your Time             " + _current;
    }

    public virtual void Main()
    {
    }
}
