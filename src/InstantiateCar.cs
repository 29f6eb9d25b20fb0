/*
 * Holds a car Transform reference for the inspector. Its Start, Update and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class InstantiateCar : MonoBehaviour
{

    public Transform car;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
