/*
 * Holds an audio clip and a volume multiplier (default 1) set in the inspector.
 */
using UnityEngine;

public class CollisionSoundEffect : MonoBehaviour {
    public AudioClip audioClip;
    public float volumeModifier = 1;
}
