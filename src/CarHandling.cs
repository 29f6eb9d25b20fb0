/*
 * Drives a two-wheeled vehicle from the input axes each frame. The vertical axis sets the back
 * wheel's motor torque and the horizontal axis sets the front steer angle. The wheel meshes are
 * then spun by their colliders' rpm, the front one is turned by the steer angle, and both are
 * moved up or down to the ground contact. The body is also rolled about z while steering.
 */
using UnityEngine;

public class CarHandling : MonoBehaviour {

	public WheelCollider frontWheelCollider;
	public WheelCollider backWheelCollider;
	
	public Transform frontWheelTransform;
	public Transform backWheelTransform;
	
	public float motorPower = 50f;
	public float maxSteerAngle = 10f;
	public Vector3 centerOfMass;
	
	float backWheelRotation;
	float frontWheelRotation;
	
	void Start(){
	       // This replaces the Rigidbody's own centre of mass with the inspector value once,
	       // before the car starts driving.
	       GetComponent<Rigidbody>().centerOfMass = centerOfMass;	
	}

	/// <summary>
	/// When the wheel is grounded, the mesh moves along its local y by the mesh-to-contact distance
	/// (measured along the car's up) minus the radius, so the rim meets the hit point. When it is
	/// airborne, the mesh drops to minus suspensionDistance.
	/// </summary>
	public void UpdateWheelHeight(Transform wheelTransform, WheelCollider collider)
	{
	    Vector3 wheelPos = wheelTransform.localPosition;
	    WheelHit hit;
	    
	    if (collider.GetGroundHit(out hit))
	        wheelPos.y -= Vector3.Dot(wheelTransform.position - hit.point, this.transform.up) - collider.radius;
	    else
	        wheelPos.y = -collider.suspensionDistance;
	    
	    wheelTransform.localPosition = wheelPos;
	} 
	
	void Update () {
		float delT = Time.deltaTime;
		float vertical = Input.GetAxis("Vertical");
		float horizantal = Input.GetAxis("Horizontal") * maxSteerAngle;
		backWheelCollider.motorTorque = vertical * motorPower;
		frontWheelCollider.steerAngle = horizantal;
		
		// This converts rpm to degrees: rpm*360/60 is rpm*6 per second. For example, 100 rpm over
		// 0.02 s adds 12 degrees, and Repeat keeps the angle in [0,360).
		frontWheelRotation = Mathf.Repeat(frontWheelRotation +  delT * frontWheelCollider.rpm*360/60,360);
		backWheelRotation = Mathf.Repeat(backWheelRotation + delT * backWheelCollider.rpm*360/60,360);
		
		frontWheelTransform.localRotation = Quaternion.Euler( frontWheelRotation, horizantal, 0f);
		backWheelTransform.localRotation = Quaternion.Euler(backWheelRotation,0f,0f);
		
		UpdateWheelHeight(frontWheelTransform, frontWheelCollider);
		UpdateWheelHeight(backWheelTransform, backWheelCollider);
		
		// Roll is -axis*15, so a full right input gives a z angle of -15 degrees. Any zero steer
		// resets z to 0.
		if (horizantal != 0){
			float changed = -Input.GetAxis("Horizontal")*15;
			Vector3 tempVector = this.transform.eulerAngles;
			tempVector.z = changed;
			transform.eulerAngles = tempVector;

			
		}
		else
		{
			Vector3 tempVector = transform.eulerAngles;
			tempVector.z = 0;
			transform.eulerAngles = tempVector;
		} 
	}
}
