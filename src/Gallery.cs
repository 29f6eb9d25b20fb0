/*
 * Runs the level-select screen. Clicking the Right or Left collider steps the static scenIndex
 * between 0 and 7 and swaps the board image. Levels above the saved "LevelUnlocked" value are
 * marked locked by swapping the play texture, and the best time saved under "min"/"sec" keys
 * numbered from 1 is shown. Each frame Update also checks the Back and Play buttons, by mouse on
 * Windows or by touch on Android and iOS. Play loads "Level" plus scenIndex + 1 only while the
 * play texture is named "play".
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Gallery : MonoBehaviour
{

    public GUITexture back;

    public GUITexture play;

    public GUITexture locked;

    public GUITexture board;

    public Texture2D[] boardTexture;

    public GUIText bestTime;

    [NonSerialized]
    public static bool is_restart;

    public AudioClip click;

    public GameObject mainMenu;

    /// <summary>
    /// min and sec hold the best time shown for the current board. PlayerPrefs.GetInt returns 0 for
    /// a level never finished, which shows as 00:00.
    /// </summary>
    public int min = 0;

    public int sec = 0;

    public Texture2D lockedTexture;

    public Texture2D playTexture;

    public float distance = 50f;

    [NonSerialized]
    public static int scenIndex = 0;

    public AudioClip clickSound;

    public virtual void Start()
    {
        // Reset every time the screen loads, so the gallery always opens on the first level.
        scenIndex = 0;
        min = PlayerPrefs.GetInt("min" + (scenIndex + 1));
        sec = PlayerPrefs.GetInt("sec" + (scenIndex + 1));
        Debug.Log(string.Empty + min + ":" + sec);
        bestTime.fontStyle = FontStyle.Bold;
        bestTime.text = "Best Time : " + min.ToString("00") + ":" + sec.ToString("00");
    }

    public virtual IEnumerator ShowButtons()
    {
        yield return new WaitForSeconds(2f);
        back.active = true;
        play.active = true;
        board.active = true;
        bestTime.active = true;
    }

    public virtual void HideButtons()
    {
        back.active = false;
        play.active = false;
        bestTime.active = false;
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var hit = new RaycastHit();
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            bool isHit = Physics.Raycast(ray, out hit);
            if (isHit)
            {
                // The upper bound of 7 means boardTexture needs at least eight entries. The
                // pre-increment moves the index before it selects the texture.
                if (hit.collider.tag == "Right" && scenIndex < 7)
                {
                    ButtonSound();
                    board.texture = boardTexture[++scenIndex];
                    GameObject.Find("Right").animation.Play("moveUpDown");

                    // Example: with LevelUnlocked 2, stepping right to index 3 locks Play, and
                    // stepping back left to 2 unlocks it in the Left branch.
                    if (scenIndex > PlayerPrefs.GetInt("LevelUnlocked"))
                    {
                        locked.active = true;
                        play.texture = lockedTexture;
                    }

                    min = PlayerPrefs.GetInt("min" + (scenIndex + 1));
                    sec = PlayerPrefs.GetInt("sec" + (scenIndex + 1));
                    bestTime.text = "Best Time : " + min.ToString("00") + ":" + sec.ToString("00");
                    Debug.Log(string.Empty + min + ":" + sec);
                }
                else if (hit.collider.tag == "Left" && scenIndex > 0)
                {
                    ButtonSound();
                    board.texture = boardTexture[--scenIndex];
                    Debug.Log("scenIndex" + scenIndex);
                    GameObject.Find("Left").animation.Play("moveUpDown2");

                    if (scenIndex <= PlayerPrefs.GetInt("LevelUnlocked"))
                    {
                        locked.active = false;
                        play.texture = playTexture;
                    }

                    min = PlayerPrefs.GetInt("min" + (scenIndex + 1));
                    sec = PlayerPrefs.GetInt("sec" + (scenIndex + 1));
                    bestTime.text = "Best Time : " + min.ToString("00") + ":" + sec.ToString("00");
                    Debug.Log(string.Empty + min + ":" + sec);
                }
            }
        }

        // Other platforms get no button handling, though the raycast above still runs on them.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            ForMouse();
        }
        else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ForTouch();
        }
    }

    public virtual void ForMouse()
    {
        // GetMouseButton is true on every frame the button is held, so this fires on each held
        // frame over a button, not only on the press.
        if (Input.GetMouseButton(0) && back.HitTest(Input.mousePosition))
        {
            ButtonSound();
            Application.LoadLevel("MainMenu");
        }
        else if (Input.GetMouseButton(0) && play.HitTest(Input.mousePosition))
        {
            ButtonSound();
            // The texture name is the lock test: when lockedTexture is swapped in, the level does
            // not load, though the click sound still plays.
            if (play.texture.name == "play")
            {
                HideButtons();
                Application.LoadLevel("Level" + (scenIndex + 1));
            }
        }
    }

    public virtual void ForTouch()
    {
        if (Input.touchCount > 0)
        {
            var touches = Input.touches;
            for (int i = 0, count = touches.Length; i < count; i++)
            {
                var touch = touches[i];

                if (touch.phase == TouchPhase.Began)
                {
                    if (back.HitTest(touch.position))
                    {
                        back.color = Color.blue;
                        Application.LoadLevel("MainMenu");
                    }
                    else if (play.HitTest(touch.position))
                    {
                        play.color = Color.blue;
                        ButtonSound();
                        if (play.texture.name == "play")
                        {
                            HideButtons();
                            Application.LoadLevel("Level" + (scenIndex + 1));
                        }
                    }
                }

                if (touch.phase == TouchPhase.Ended)
                {
                    play.color = Color.gray;
                    back.color = Color.gray;
                }
            }
        }

        // Unity reports the Android back key as Escape. This check runs only on the touch
        // platforms.
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    public virtual void ShowMainMenu()
    {
    }

    public virtual void HideMainMenu()
    {
    }

    public virtual void ButtonSound()
    {
        // A stored "sound" value of 0, which is also the default for an unset key, means sound is
        // on.
        if (PlayerPrefs.GetInt("sound") == 0)
            audio.PlayOneShot(clickSound);
    }

    public virtual void Main()
    {
    }
}
