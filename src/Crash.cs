/*
 * Ends the game when this object's trigger meets an object named "_collider". It sets the static
 * game_over flag that other scripts read and shows the explosion. After one second it shows the
 * game-over GUI and sends "Game Over" to the object named GameOver. Start clears the flag on each
 * scene load.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Crash : MonoBehaviour
{

    public GameObject gameOver; // GUI

    [NonSerialized]
    public static bool game_over;

    public GameObject explossion;

    public virtual void Start()
    {
        game_over = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
    }

    public virtual void OnTriggerEnter(Collider collision)
    {
        Debug.Log(collision.gameObject.tag);
        if (collision.gameObject.name == "_collider")
            StartCoroutine(GameOver());
    }

    public virtual IEnumerator GameOver()
    {
        if (!game_over)
        {
            game_over = true;
        }
		explossion.active = true;
        yield return new WaitForSeconds(1);
        gameOver.active = true;
        GameObject.Find("GameOver").SendMessage("SetTitle", "Game Over");
    }

    public virtual void Main()
    {
    }
}
