/*
 * Tunes the player's car to match whichever of the first four body objects is active. Start checks
 * body[0] to body[3] in order and applies the first match's settings to this object's rigidbody,
 * the static engine values on PlayerCar_Script and every wheel collider. If none of the four is
 * active, nothing changes. Later bodies get more mass and torque, and the last two also change
 * wheel radius and scale the matching wheelsBody objects.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class CarProperties : MonoBehaviour
{

    public GameObject[] body;

    public WheelCollider[] wheels;

    public GameObject[] wheelsBody;

    public virtual IEnumerator Start()
    {
        // The 0.1-second wait means the body check reads activation state as it stands after the
        // first frames, not at load.
        yield return new WaitForSeconds(0.1f);
        // Only the first active body counts. If earlier bodies are inactive, body needs at least
        // four entries or the index throws.
        if (body[0].active)
        {
            FirstCar();
        }
        else if (body[1].active)
        {
            SecondCar();
        }
        else if (body[2].active)
        {
            ThirdCar();
        }
        else if (body[3].active)
        {
            FourthCar();
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Awake()
    {
    }

    public virtual void FirstCar()
    {
        gameObject.rigidbody.mass = 3500;

        PlayerCar_Script.EngineTorque = 140;
        PlayerCar_Script.MaxEngineRPM = 4000;
        PlayerCar_Script.MinEngineRPM = 2000;
        for (var i = 0; i < wheels.Length; i += 1)
        {
            wheels[i].suspensionDistance = 0.9f;
            // suspensionSpring is a struct, so it is copied, changed and assigned back; changing
            // the copy alone would not reach the collider.
            var spring = wheels[i].suspensionSpring;
            spring.damper = 500;
            wheels[i].suspensionSpring = spring;
        }
        gameObject.rigidbody.angularDrag = 0.1f;
    }

    public virtual void SecondCar()
    {
        gameObject.rigidbody.mass = 5000;

        PlayerCar_Script.EngineTorque = 150;
        PlayerCar_Script.MaxEngineRPM = 4000;
        PlayerCar_Script.MinEngineRPM = 1000;
        for (var i = 0; i < wheels.Length; i += 1)
        {
            wheels[i].suspensionDistance = 0.8f;
            var spring = wheels[i].suspensionSpring;
            spring.damper = 500;
            wheels[i].suspensionSpring = spring;
        }
        gameObject.rigidbody.angularDrag = 0.2f;
    }

    public virtual void ThirdCar()
    {
        gameObject.rigidbody.mass = 5500;

        PlayerCar_Script.EngineTorque = 165;
        PlayerCar_Script.MaxEngineRPM = 4000;
        PlayerCar_Script.MinEngineRPM = 1000;
        for (var i = 0; i < wheels.Length; i += 1)
        {
            wheels[i].suspensionDistance = 0.7f;
            var spring = wheels[i].suspensionSpring;
            spring.damper = 800;
            wheels[i].suspensionSpring = spring;
            wheels[i].radius = 0.6f;
            // wheelsBody uses the same index i as wheels, so it needs at least as many entries.
            // localScale returns a Vector3 value, so each axis is set through a copy, giving a
            // uniform scale of 0.6.
            var scaleX = wheelsBody[i].transform.localScale;
            scaleX.x = 0.6f;
            wheelsBody[i].transform.localScale = scaleX;
            var scaleY = wheelsBody[i].transform.localScale;
            scaleY.y = 0.6f;
            wheelsBody[i].transform.localScale = scaleY;
            var scaleZ = wheelsBody[i].transform.localScale;
            scaleZ.z = 0.6f;
            wheelsBody[i].transform.localScale = scaleZ;
        }
        gameObject.rigidbody.angularDrag = 0.1f;
    }

    public virtual void FourthCar()
    {
        gameObject.rigidbody.mass = 6500;

        // Only torque is set here; MaxEngineRPM and MinEngineRPM keep whatever values they already
        // hold.
        PlayerCar_Script.EngineTorque = 175;
        for (var i = 0; i < wheels.Length; i += 1)
        {
            wheels[i].suspensionDistance = 0.7f;
            var spring = wheels[i].suspensionSpring;
            spring.damper = 800;
            wheels[i].suspensionSpring = spring;
            wheels[i].radius = 0.65f;
            var scaleX = wheelsBody[i].transform.localScale;
            scaleX.x = 0.65f;
            wheelsBody[i].transform.localScale = scaleX;
            var scaleY = wheelsBody[i].transform.localScale;
            scaleY.y = 0.65f;
            wheelsBody[i].transform.localScale = scaleY;
            var scaleZ = wheelsBody[i].transform.localScale;
            scaleZ.z = 0.65f;
            wheelsBody[i].transform.localScale = scaleZ;
        }
        gameObject.rigidbody.angularDrag = 0.4f;
    }

    public virtual void Main()
    {
    }
}
