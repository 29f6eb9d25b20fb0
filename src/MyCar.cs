/*
 * Front-wheel-drive car controller. While the static Go flag is true, each frame it sets drag from
 * speed, derives engine rpm from the front wheels and the current gear ratio, picks a gear, and
 * applies torque to both front wheels. Collision callbacks track whether any wheel transform is
 * touching something. A coroutine reloads the first scene behind a busy indicator. Race state is
 * held in static fields.
 */
using UnityEngine;
using System.Collections;

public class MyCar : MonoBehaviour {
	
	public WheelCollider FrontLeftWheel; 
	public WheelCollider FrontRightWheel;
	public WheelCollider RareLeftWheel;
	public WheelCollider RareRightWheel;
	private float Value=1;
	public static bool Go;
	public GameObject myCar;
	public float[] GearRatio;
	int CurrentGear;
	public float EngineTorque = 3000f;
	float MaxEngineRPM = 3000f;
	float MinEngineRPM = 1000f;
	private float EngineRPM;
	int startTime;

	int time;
	int min;
	int sec;
	int fraction;
	
	//global race variables
	bool gameFinished;
	bool isPause;
	public Transform[] checkPointArray;
	public static int currentCheckpoint;
	public static int currentLap;
	public static Vector3 startPos;
	public static int carPositionIndicator;
	public static int carPosition;
	
	void Start() {
		// Go, startPos and the start time are set once here, and Update does nothing until Go is
		// true.
		Go = true;
		startTime = (int) Time.time;
		startPos = transform.position;
	}
	
	public float throttle;
	float originalWidth =1024f;
	float originalHeight =768f;
	
	private Vector3 scale;
	
	public static bool gamePause;
	
	void Update() {
		

		if(Go)
		{
			if(!gameFinished){
			
			}
			Vector3 forward = Vector3.zero;
			forward.x = Input.acceleration.x * 40 * Time.deltaTime / 5;
			// Drag grows linearly with speed, so 50 m/s gives a drag of 0.2.
			GetComponent<Rigidbody>().drag  = GetComponent<Rigidbody>().velocity.magnitude /250;
			
			// For example, an average of 200 rpm in a gear with ratio 4 gives 800. That is below
			// MinEngineRPM (1000), so ShiftGears searches for a lower ratio. GearRatio must be
			// non-empty and CurrentGear must be a valid index.
			EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm)/2 * GearRatio[CurrentGear];
			
			ShiftGears();
			
			FrontLeftWheel.motorTorque = (EngineTorque/ GearRatio[CurrentGear])*0.95f;
			FrontRightWheel.motorTorque = (EngineTorque/ GearRatio[CurrentGear])*0.95f;
			
			// These replace the values just set. With Value at 1, the torque is EngineTorque
			// divided by the ratio, for example 3000/4 = 750.
			FrontLeftWheel.motorTorque = (EngineTorque/ GearRatio[CurrentGear])*Value;
			FrontRightWheel.motorTorque = (EngineTorque/ GearRatio[CurrentGear])*Value;
		}	
	}
	
	void ShiftGears()
	{
	   // An upshift takes the lowest index whose ratio keeps the front-left rpm times the ratio
	   // under the maximum. A downshift scans from the last index for the first one above the
	   // minimum. If no gear qualifies, the gear stays.
	   if ( EngineRPM >= MaxEngineRPM ) {
	      var AppropriateGear = CurrentGear;
	
	      for ( int i = 0; i < GearRatio.Length; i ++ )
	      {
	         if ( FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM )
	         {
	            AppropriateGear = i;
	            break;
	         }
	      }
	   
	      CurrentGear = AppropriateGear;
	   }
	
	   if ( EngineRPM <= MinEngineRPM )
	   {
	      var AppropriateGear = CurrentGear;
	      
	      for ( int j = GearRatio.Length-1; j >= 0; j -- )
	      {
	         if ( FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM )
	         {
	            AppropriateGear = j;
	            break;
	         }
	      }
	      
	      CurrentGear = AppropriateGear;
	   }
	}

	void OnGUI(){
	}
	public void StopCar()
	{
	}
	

	/// <summary>
	/// Any contact whose own collider transform is one of the four wheel transforms sets the flag.
	/// </summary>
	void OnCollisionStay(Collision collision){
		foreach (ContactPoint contact in collision.contacts) {
			if(contact.thisCollider.transform ==  frontLeftWheel){
				hasWheelContact = true;
			}
			if(contact.thisCollider.transform ==  frontRightWheel){
				hasWheelContact = true;
			}
			if(contact.thisCollider.transform ==  backLeftWheel){
				hasWheelContact = true;
			}
			if(contact.thisCollider.transform ==  backRightWheel){
				hasWheelContact = true;
			}
		}
	}
	
	void OnCollisionExit(Collision collisionInfo){
		// Any exit clears the flag, even while other contacts remain.
		hasWheelContact =false;
	}
	
	public IEnumerator ClearDisk(){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		
		Handheld.StartActivityIndicator();
		// A zero wait still yields, which lets the activity indicator start before scene 0 loads.
		yield return new WaitForSeconds(0);
		Application.LoadLevel(0);
	}
	

	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;
	bool hasWheelContact =false;
	object finishedTime;
	float checkNumber;
}
