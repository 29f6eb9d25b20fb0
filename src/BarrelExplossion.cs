/*
 * Reacts to any collision by spawning two explosion effects, playing a sound, pushing the car and
 * setting the shared Crash.game_over flag. After 0.75 seconds it shows the game-over object and
 * destroys the barrel. Until then exp stays set, so Update calls ThrowUp every frame and adds a
 * smaller push to the car.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BarrelExplossion : MonoBehaviour
{

    public Transform ExplosionPrefab;
    public Transform ExplosionPrefab2;

    public AudioClip sound;

    public GameObject car;

    public GameObject carTop;

    public GameObject gameOver;

    public bool exp;
    public GameObject explossion;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Crash.game_over && exp)
            ThrowUp();
    }

    /// <summary>
    /// Unity runs an IEnumerator OnCollisionEnter as a coroutine, so the wait below delays only the
    /// rest of this method.
    /// </summary>
    public virtual IEnumerator OnCollisionEnter(Collision collision)
    {
        Debug.Log(collision.gameObject.tag);

        Instantiate(ExplosionPrefab, transform.position, transform.rotation);
        Instantiate(ExplosionPrefab2, transform.position, transform.rotation);
        audio.PlayOneShot(sound);

        car.rigidbody.AddForce(transform.forward * 100, ForceMode.Acceleration);

        Crash.game_over = true;
        exp = true;
        explossion.active = true;
        Debug.Log(Crash.game_over + "fddfdffdsfdsf");
        yield return new WaitForSeconds(0.75f);
        gameOver.active = true;

        Destroy(gameObject);
    }

    public virtual void ThrowUp()
    {
        car.rigidbody.AddForce(transform.forward * 25, ForceMode.Acceleration);
    }

    public virtual void Main()
    {
    }
}
