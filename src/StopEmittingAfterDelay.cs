/*
 * Turns off a ParticleEmitter on the same object after delay seconds, so it emits only briefly.
 */
using System.Collections;
using UnityEngine;

public class StopEmittingAfterDelay : MonoBehaviour {
    public float delay = 0.1f; 
    
    /// <summary>
    /// Start runs as a coroutine once, and the object needs a ParticleEmitter component.
    /// </summary>
    IEnumerator Start(){
        yield return new WaitForSeconds(delay);
        GetComponent<ParticleEmitter>().emit = false;
    }
}
