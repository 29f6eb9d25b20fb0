/*
 * Rear-wheel-drive controller. Each frame it sets drag from speed and derives engine rpm from the
 * left wheels and the gear ratio, then shifts gears. It drives both rear wheels with torque scaled
 * by the vertical axis and steers both front wheels up to 12 degrees with the horizontal axis.
 * Accelerometer readings, taken relative to the reading at start, are smoothed into a value
 * clamped to [-1,1].
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {

   public WheelCollider FrontWheel_left;
   public WheelCollider FrontWheel_right;
   public WheelCollider RearWheel_left;
   public WheelCollider RearWheel_right;
   
   public float[] GearRatio;       // gear ration for each gear!
   public int CurrentGear;        // currentGear!
   
   public float EngineTorque = 600f;
   public float MaxEngineRPM = 3000f;
   public float MinEngineRPM = 1000f;
   public float speedFactor= 1;
   
	float originalWidth =2048f;
	float originalHeight = 1536f;
	
	Vector3 scale;
	int AccelerateVal;
	private float EngineRPM;
	
	Vector3 zeroAcceleration;
	Vector3 currentAcceletaion; 
	
	float sensH = 10;
	float sensV = 10;
	float smooth = 0.5f;
	
	float GetAxisH;
	float GetAxisV; 
	
	void Start(){
	   
	   AccelerateVal=40;
	   
	   // The centre of mass is placed at the body's local origin.
	   GetComponent<Rigidbody>().centerOfMass =  new Vector3(0,0,0);  
	   
	   // This baseline makes later tilt relative to how the device was held at start.
	   zeroAcceleration = Input.acceleration;
	   currentAcceletaion = Vector3.zero;
	} 
	
	
	
	void Update(){
	   GetComponent<Rigidbody>().drag  = GetComponent<Rigidbody>().velocity.magnitude /240;
	   
	   // For example, (300+100)/2 with ratio 3 gives 600.
	   EngineRPM = (FrontWheel_left.rpm + RearWheel_left.rpm)/2 * GearRatio[CurrentGear];
	   ShiftGears();
	   
	   RearWheel_left.motorTorque = (EngineTorque/ GearRatio[CurrentGear])*speedFactor;
	   
	   Vector3 forward = Vector3.zero;
		forward.x = Input.acceleration.x;
		// The lerp factor is deltaTime/smooth. At 60 fps that is about 0.033, so each frame moves
		// roughly 3% toward the new reading.
		currentAcceletaion = Vector3.Lerp( currentAcceletaion, Input.acceleration - zeroAcceleration, Time.deltaTime/ smooth);
      
      // With sensH at 10, an x tilt of 0.1 already reaches 1.
      GetAxisH = Mathf.Clamp( currentAcceletaion.x * sensH, -1, 1);
	  // The axis sign lets torque reverse the car. For example, 600/2 at half throttle gives 150.
	  RearWheel_right.motorTorque = (EngineTorque/ GearRatio[CurrentGear])*speedFactor*Input.GetAxis("Vertical");
	   RearWheel_left.motorTorque = (EngineTorque/ GearRatio[CurrentGear])*speedFactor*Input.GetAxis("Vertical");
	   
	   FrontWheel_right.steerAngle= 12*Input.GetAxis("Horizontal");
	   FrontWheel_left.steerAngle= 12*Input.GetAxis("Horizontal");
	}
	
	/// <summary>
	/// Only the rear-left rpm picks the candidate gear. On an upshift the lowest qualifying index
	/// wins, on a downshift the highest does, and if none qualifies the gear is unchanged.
	/// </summary>
	void ShiftGears(){
	   // this funtion shifts the gears of the vechile, it loops through all the gears, checking which will make
	// the engine RPM fall within the desired range. The gear is then set to this "appropriate" value
	   if ( EngineRPM >= MaxEngineRPM ) {
	      var AppropriateGear1 = CurrentGear;
	
	      for ( int i = 0; i < GearRatio.Length; i ++ )
	      {
	         if ( RearWheel_left.rpm * GearRatio[i] < MaxEngineRPM )
	         {
	            AppropriateGear1 = i;
	            break;
	         }
	      }
	   
	      CurrentGear = AppropriateGear1;
	   }
	
	   if ( EngineRPM <= MinEngineRPM )
	   {
	     var AppropriateGear2 = CurrentGear;
	      
	      for ( int j = GearRatio.Length-1; j >= 0; j -- )
	      {
	         if ( RearWheel_left.rpm * GearRatio[j] > MinEngineRPM )
	         {
	            AppropriateGear2 = j;
	            break;
	         }
	      }
	      
	      CurrentGear = AppropriateGear2;
	   }
	}
	    
}
