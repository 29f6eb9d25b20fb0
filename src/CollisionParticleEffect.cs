/*
 * Holds a GameObject reference set in the inspector.
 */
using UnityEngine;

public class CollisionParticleEffect : MonoBehaviour {
    public GameObject effect;
}
