/*
 * Drives the player's car during a level. Start enables the car chosen in the menu, loads the coin
 * total and lowers the centre of mass. Each frame, Update tilts the car from the accelerometer,
 * advances the level timer and picks a gear from wheel RPM. It then applies front-wheel torque
 * from the Vertical axis or from screen-half touches, and brakes once Crash.game_over is set.
 * Trigger contacts handle coins, fuel, boosters and the finish line, and ground tracking on all
 * four wheels pays air-time bonuses. Each change to the coin total is written straight to
 * PlayerPrefs "coins".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCar_Script : MonoBehaviour {

public WheelCollider FrontLeftWheel;
public WheelCollider FrontRightWheel;
public WheelCollider BackLeftWheel;
public WheelCollider BackRightWheel;
[System.NonSerialized]	
public static float EngineTorque; //engineTorque
public float[] GearRatio;
public int CurrentGear;
[System.NonSerialized]	
public static float MaxEngineRPM;
[System.NonSerialized]	
public static float MinEngineRPM;
private float EngineRPM; //current RPM
public float speed = 2.0f;
public float moveThreshold = 0.2f;
private float movex;
private float iPx;
public GUIText score;
public GUIText coins;
public AudioClip sound;
public AudioClip fuel_sound;
public int collectedCoins;
public GameObject spark;
public GameObject sparkDestroy;
public GameObject levelCompleted;
public GameObject[] cars;
public float myTime;
private bool finish;
[System.NonSerialized]	
public static float timer;
public GUIText timerText;

public int yMinLimit = -360;
public int yMaxLimit = 360;

private float y;
private float tiltSpeed=6.0f;
[System.NonSerialized]	
public static int tiltValue;

public GUIText airTime;
public bool inTheAir;
public float jumpTime;

public GameObject[] goldCoins;
public int bestMinute;
public int bestSeconds;
public int bestSeconds2Stars;
public Transform noseSpark;
/// <summary>
/// Holds a bool as an object. Update converts it with Convert.ToBoolean, so null counts as false.
/// </summary>
public object isReady;


public void Start () {
timer = 0.0f;
tiltValue = 7;
// centerOfMass is a struct copy, so the changed value has to be assigned back to the Rigidbody.
Vector3 centerOfMass = GetComponent<Rigidbody>().centerOfMass;
centerOfMass.x = -1.5f; 
centerOfMass.y = -1.5f;
centerOfMass.z = -1.5f;
GetComponent<Rigidbody>().centerOfMass = centerOfMass;
audio.clip = sound;
collectedCoins = PlayerPrefs.GetInt("coins");
coins.text= ""+collectedCoins;
Time.timeScale = 1.0f;

for(var i=0;i<cars.Length;i++)
	cars[i].active = false;

cars[Menu.carIndex].active = true;
Crash.game_over = false;

}
public void Update () {
Rotate();
Timer();
if(System.Convert.ToBoolean(isReady))
	StartCoroutine(Nitrous());

// Drag grows with speed: at 50 units per second it is 0.2.
GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude / 250;


// Average front-wheel rpm times the gear ratio. Wheels at 300 and 320 in a ratio of 2 give 620.
EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
ShiftGears(); 


if(!Crash.game_over){
// Torque is divided by the ratio, so higher-ratio gears push less. An EngineTorque of 600 at ratio
// 3 with full input gives 200.
FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
Speedo.speed = FrontLeftWheel.rpm;
}else{
	FrontLeftWheel.brakeTorque = 100.0f;
	FrontRightWheel.brakeTorque = 100.0f;
}

if(!Crash.game_over){
// A moving touch overrides the axis torque. The right half reverses and the left half drives
// forward, with the last touch winning. A touch exactly on the midline counts as right.
if(Input.touchCount > 0 && !finish){
	foreach(Touch touch in Input.touches){
	if(touch.phase == TouchPhase.Moved){
	if(touch.position.x >= Screen.width/2){
		
		FrontLeftWheel.motorTorque = -EngineTorque / GearRatio[CurrentGear] * 1;
		FrontRightWheel.motorTorque = -EngineTorque / GearRatio[CurrentGear] * 1;
	
	}else if(touch.position.x <= Screen.width/2){

		FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 1;
		FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 1;
	
	}
	}
	}
}
}else{
	EngineTorque = 0;
}
if(Input.GetKeyDown(KeyCode.Escape)){
	Time.timeScale = 1.0f;
	Application.LoadLevel("MainMenu");
}

InAirTime();
}

public void Rotate(){

if(!Crash.game_over){
if(Time.timeScale > 0.0f){
		// The iPhoneInput value gates the tilt against moveThreshold, and the rotation then uses
		// Input.acceleration.x times tiltValue. With 0.5 and a tiltValue of 7, the car turns 3.5
		// degrees that frame.
		iPx = iPhoneInput.acceleration.x;
	    if (Mathf.Abs(iPx) > moveThreshold) {
	    var accY = Input.acceleration.x;
  			accY = Mathf.Clamp(accY, yMinLimit, yMaxLimit);
  			transform.Rotate(Vector3.right * accY*tiltValue);

	}
	}
}

}
/// <summary>
/// Update starts one of these every frame while isReady is true, so several can push at once until
/// the first clears the flag after 0.09 seconds.
/// </summary>
public IEnumerator Nitrous(){
gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 500,ForceMode.Acceleration);
yield return new WaitForSeconds(0.09f);
isReady = false;
}
public void FixedUpdate () {

}

/// <summary>
/// Shifting up picks the lowest gear whose ratio keeps front-left rpm below the maximum. Shifting
/// down picks the highest gear whose ratio lifts it above the minimum. If no gear fits, the current
/// gear stays. With rpm 100, ratios {4, 3, 2} and a maximum of 350, gear 0 gives 400 and gear 1
/// gives 300, so gear 1 is chosen.
/// </summary>
public void ShiftGears() {

	int AppropriateGear;

	// if RPMS are over max, shift up
	if ( EngineRPM >= MaxEngineRPM ) {
	
		AppropriateGear = CurrentGear;
		
		for ( var i = 0; i < GearRatio.Length; i ++ ) {
			if ( FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM ) {
				AppropriateGear = i;
				break;
			}
		}
		
		CurrentGear = AppropriateGear;
	
	}
	
	// if RPMS are under min, shift down
	if ( EngineRPM <= MinEngineRPM ) {
	
		AppropriateGear = CurrentGear;
		
		for ( var j = GearRatio.Length-1; j >= 0; j -- ) {
			if ( FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM ) {
				AppropriateGear = j;
				break;
			}
		}
		
		CurrentGear = AppropriateGear;
	
	}

}

public IEnumerator OnTriggerEnter (Collider col) {
var _time = 0.75f;
if(!Crash.game_over){
// Coin tags are their values, and int.Parse adds them to the total. Disabling the collider stops a
// second trigger during the 0.75 seconds before the coin is destroyed.
if( col.gameObject.tag == "5" || col.gameObject.tag == "25" || col.gameObject.tag == "100" || col.gameObject.tag == "500"){
	col.gameObject.GetComponent<Rigidbody>().AddForce(0,300,0);	
	col.gameObject.GetComponent<Collider>().enabled = false;
	Destroy(col.gameObject, _time);
	sparkDestroy = Instantiate(spark,col.transform.position,Quaternion.identity) as GameObject;
	Destroy(sparkDestroy,1);
	collectedCoins += int.Parse(col.gameObject.tag);
	coins.text = ""+collectedCoins;
	score.text = "+"+col.gameObject.tag;
	PlayerPrefs.SetInt("coins",collectedCoins);
	AudioSource.PlayClipAtPoint(sound, new Vector3(5,1,2));
	// If the popup is already showing, it blinks off for 0.1 seconds so the new amount reads as a
	// fresh pickup.
	if(score.active){
		score.active = false;
		yield return new WaitForSeconds(0.1f);
		score.active = true;
		yield return new WaitForSeconds(1.5f);
		score.active = false;

	}else{
	score.active = true;
	yield return new WaitForSeconds(1.0f);
	score.active = false;
	
	}
}
else if(col.gameObject.tag == "finish"){
	finish = true;
	// The next level unlocks only when the level being played equals the stored LevelUnlocked, so
	// replaying an earlier level unlocks nothing. Setting game_over then makes Update brake.
	var levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked");
	if(Gallery.scenIndex == levelUnlocked){
		levelUnlocked+=1;
		PlayerPrefs.SetInt("LevelUnlocked",levelUnlocked);
	}
	Crash.game_over = true;

	levelCompleted.active = true;
}

else if(col.gameObject.tag == "fuel"){
	// Fuel sets Healthbar.healthWidth to 199 and sets the time scale back to 1.
	Healthbar.healthWidth = 199;
	Time.timeScale = 1.0f;
	Destroy(col.gameObject);
	AudioSource.PlayClipAtPoint(fuel_sound, new Vector3(5,1,2));

}
else if(col.gameObject.tag == "booster"){
	// The flag makes Update start Nitrous from the next frame on.
	isReady = true;
	Instantiate(noseSpark,col.gameObject.transform.position,Quaternion.identity);
	AudioSource.PlayClipAtPoint(fuel_sound, new Vector3(5,1,2));
}
}

}

public void Timer(){
timer = (timer + Time.deltaTime);
// A timer of 125.4 shows as "02:05".
var minutes = Mathf.Floor(timer / 60).ToString("00");
var seconds = Mathf.Floor(timer % 60).ToString("00");
timerText.text = minutes+":"+seconds;
}
public void OnCollisionEnter(Collision col){
}
public void InAirTime(){
// A jump starts only when all four wheels leave the ground and ends only when all four touch down,
// so landing on two wheels leaves it open.
if(!inTheAir){
	if(!FrontLeftWheel.isGrounded && !FrontRightWheel.isGrounded &&
		!BackLeftWheel.isGrounded && !BackRightWheel.isGrounded)
	{
		inTheAir = true;
		// Stores the take-off time.
		jumpTime = timer;
		
	}
}else if(inTheAir){
	if(FrontLeftWheel.isGrounded && FrontRightWheel.isGrounded &&
		BackLeftWheel.isGrounded && BackRightWheel.isGrounded)
	{
		inTheAir = false;
		// jumpTime now holds the jump's length. Taking off at 10.0 and landing at 12.2 gives 2.2,
		// which pays 275. Exactly 1.5 falls into the empty first branch and pays nothing.
		jumpTime = timer - jumpTime;
		if(jumpTime <= 1.5f){
		}else if(jumpTime >= 1.5f && jumpTime<2.0f){
			StartCoroutine(ShowAirTime());
			airTime.text = "Air Time\n+500";
			collectedCoins+=500;
			PlayerPrefs.SetInt("coins",collectedCoins);
			coins.text = ""+collectedCoins;
			AudioSource.PlayClipAtPoint(fuel_sound, new Vector3(5,1,2));


		}else if(jumpTime>=2.0f && jumpTime < 2.5f){
			StartCoroutine(ShowAirTime());
			airTime.text = "Air Time\n+275";
			collectedCoins+=275;
			PlayerPrefs.SetInt("coins",collectedCoins);
			coins.text = ""+collectedCoins;
			AudioSource.PlayClipAtPoint(fuel_sound, new Vector3(5,1,2));

		}else if(jumpTime >= 2.5f){
			StartCoroutine(ShowAirTime());
			airTime.text = "Air Time\n+150";
			collectedCoins+=150;
			PlayerPrefs.SetInt("coins",collectedCoins);
			coins.text = ""+collectedCoins;
			AudioSource.PlayClipAtPoint(fuel_sound, new Vector3(5,1,2));

		}
	}
}
}
public IEnumerator ShowAirTime(){
// Shows the air-time popup for 1.5 seconds.
airTime.active = true;
yield return new WaitForSeconds(1.5f);
airTime.active = false;
}

}
