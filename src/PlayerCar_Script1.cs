/*
 * Drives the player's car. Each frame, Update runs the tilt, timer and nitrous steps, works out
 * engine RPM, picks a gear, applies wheel torque from the keyboard or touch, then updates the
 * airborne state. Trigger contacts collect coins, finish the level with a star rating, refuel, or
 * arm the booster. The coin total is saved to PlayerPrefs under "coins" each time it changes. The
 * static Crash.game_over flag stops driving input, and touching the finish sets it.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class PlayerCar_Script1 : MonoBehaviour
{
	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public WheelCollider BackLeftWheel;

	public WheelCollider BackRightWheel;

	public float[] GearRatio;

	public int CurrentGear;

	public float EngineTorque = 600f;

	public float MaxEngineRPM = 3000f;

	public float MinEngineRPM = 1000f;

	private float EngineRPM = 0f;

	public bool accelerate;

	public bool back;

	public float speed = 2;

	public float moveThreshold = 0.2f;

	private float movex;

	private float iPx;

	public GUIText score;

	public GUIText coins;

	public AudioClip sound;

	public int collectedCoins = 0;

	public GameObject spark;

	public GameObject sparkDestroy;

	public GameObject levelCompleted;

	public float myTime;

	/// <summary>
	/// Set by reaching the finish; it blocks touch driving from then on.
	/// </summary>
	private bool finish;

	public float timer;

	public GUIText timerText;

	public int yMinLimit = -360;

	public int yMaxLimit = 360;

	private float y = 0f;

	private float tiltSpeed = 6f;

	public GUIText airTime;

	/// <summary>
	/// True from the frame all four wheels leave the ground until they are all grounded again;
	/// Rotate only tilts the car while it is set.
	/// </summary>
	private bool inTheAir;

	/// <summary>
	/// Holds the timer value at takeoff while in the air, then is overwritten with the flight's
	/// duration on landing.
	/// </summary>
	public float jumpTime;

	public GameObject[] goldCoins;

	public int bestMinute;

	public int bestSeconds;

	public int bestSeconds2Stars;

	public Transform noseSpark;

	/// <summary>
	/// Treated as a truth value through RuntimeServices.ToBool; the booster trigger sets it and
	/// Nitrous clears it.
	/// </summary>
	public object isReady;

	public virtual void Start()
	{
		Vector3 centerOfMass = rigidbody.centerOfMass;
		// Lowers the rigidbody's centre of mass to local y −1.5.
		centerOfMass.y = -1.5f;
		rigidbody.centerOfMass = centerOfMass;
		audio.clip = sound;
		// PlayerPrefs.GetInt returns 0 when no total has been saved yet.
		collectedCoins = PlayerPrefs.GetInt("coins");
		coins.text = RuntimeServices.op_Addition(string.Empty, collectedCoins);
		// timeScale is global and survives scene loads, so a paused or stopped state from before
		// is cleared here.
		Time.timeScale = 1f;
	}

	public virtual void Update()
	{
		Rotate();
		Timer();
		// A new Nitrous coroutine starts on every frame while isReady is set, so the forward push
		// repeats each frame until the first coroutine clears the flag about 0.09 s later.
		if (RuntimeServices.ToBool(isReady))
		{
			StartCoroutine(Nitrous());
		}
		// Drag grows with speed; e.g. 50 m/s gives drag 0.2.
		rigidbody.drag = rigidbody.velocity.magnitude / 250f;
		// Engine RPM is the average front-wheel rpm times the current gear ratio, so GearRatio
		// must not be empty and CurrentGear must be a valid index.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2f * GearRatio[CurrentGear];
		ShiftGears();
		if (!Crash.game_over)
		{
			// Torque is divided by the gear ratio, so a higher ratio gives less push at the wheel.
			FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
			FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
			Speedo.speed = FrontLeftWheel.rpm;
		}
		else
		{
			FrontLeftWheel.brakeTorque = 100f;
			FrontRightWheel.brakeTorque = 100f;
		}
		if (!Crash.game_over)
		{
			if (Input.touchCount > 0)
			{
				if (!finish)
				{
					Touch[] touches = Input.touches;
					// Any stationary touch overrides the keyboard torque set above for this frame.
					// The left half reverses at 0.75× and the right half drives at 2×. A touch
					// exactly on the centre line changes nothing, and with several touches the
					// last one wins.
					for (int i = 0, count = touches.Length; i < count; i++)
					{
						Touch touch = touches[i];
						if (touch.phase == TouchPhase.Stationary)
						{
							if (touch.position.x < Screen.width / 2)
							{
								FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -0.75f;
								FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -0.75f;
								continue;
							}
							if (touch.position.x > Screen.width / 2)
							{
								FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 2f;
								FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 2f;
							}
						}
					}
				}
			}
		}
		else
		{
			// Once the game is over, EngineTorque stays zero, so every later torque step gives
			// zero.
			EngineTorque = 0f;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		InAirTime();
	}

	public virtual void Rotate()
	{
		if (inTheAir)
		{
			iPx = iPhoneInput.acceleration.x;
			if (Mathf.Abs(iPx) > moveThreshold)
			{
				float tilt = Input.acceleration.x;
				// The −360…360 limits are far outside the accelerometer's range, so the tilt
				// passes through unchanged. Rotate works in local space, so a tilt of 0.5 pitches
				// the car 4° about its own x axis each frame.
				tilt = Mathf.Clamp(tilt, yMinLimit, yMaxLimit);
				transform.Rotate(Vector3.right * tilt * 8f);
			}
		}
	}

	public virtual IEnumerator Nitrous()
	{
		gameObject.rigidbody.AddForce(transform.forward * 500, ForceMode.Acceleration);
		yield return new WaitForSeconds(0.09f);
		isReady = false;
	}

	public virtual void FixedUpdate()
	{
	}

	public virtual void ShiftGears()
	{
		// Upshift picks the lowest gear whose ratio keeps the front-left rpm under the maximum.
		// With ratios [4, 2, 1], 800 rpm and a maximum of 3000: 800×4 = 3200 fails, and 800×2 =
		// 1600 passes, so gear 1 is chosen. If no gear fits, the gear stays as it is.
		if (EngineRPM >= MaxEngineRPM)
		{
			int currentGear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
				{
					currentGear = i;
					break;
				}
			}
			CurrentGear = currentGear;
		}
		// Downshift scans from the highest gear down and picks the first whose ratio lifts rpm
		// above the minimum, keeping the current gear if none does.
		if (EngineRPM <= MinEngineRPM)
		{
			int currentGear2 = CurrentGear;
			for (int j = GearRatio.Length - 1; j >= 0; j--)
			{
				if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM)
				{
					currentGear2 = j;
					break;
				}
			}
			CurrentGear = currentGear2;
		}
	}

	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		float _time = 0.75f;
		if (!Crash.game_over)
		{
			// Coin objects carry their value as the tag, which is parsed and added to the total.
			if (col.gameObject.tag == "5" || col.gameObject.tag == "25" || col.gameObject.tag == "100" || col.gameObject.tag == "500")
			{
				col.gameObject.rigidbody.AddForce(0f, 300f, 0f);
				// Disabling the collider stops the same coin from being counted again during the
				// 0.75 s before it is destroyed.
				col.gameObject.collider.enabled = false;
				Destroy(col.gameObject, _time);
				sparkDestroy = (GameObject)Instantiate(spark, col.transform.position, Quaternion.identity);
				Destroy(sparkDestroy, 1f);
				collectedCoins = collectedCoins + int.Parse(col.gameObject.tag);
				coins.text = RuntimeServices.op_Addition(string.Empty, collectedCoins);
				score.text = RuntimeServices.op_Addition("+", col.gameObject.tag);
				PlayerPrefs.SetInt("coins", collectedCoins);
				AudioSource.PlayClipAtPoint(sound, new Vector3(5f, 1f, 2f));
				// If a "+value" popup is already showing, it is blinked off for 0.1 s and then
				// shown for 1.5 s. Otherwise it is shown for 1 s.
				if (score.active)
				{
					score.active = false;
					yield return new WaitForSeconds(0.1f);
					score.active = true;
					yield return new WaitForSeconds(1.5f);
					score.active = false;
				}
				else
				{
					score.active = true;
					yield return new WaitForSeconds(1f);
					score.active = false;
				}
			}
			else
			{
				if (col.gameObject.tag == "finish")
				{
					finish = true;
					Crash.game_over = true;
					levelCompleted.active = true;
					float minutes = Mathf.Floor(timer / 60f);
					float seconds = timer % 60f;
					// Ratings use whole minutes plus leftover seconds. With bestMinute 1,
					// bestSeconds 30 and bestSeconds2Stars 45: 85 s (1:25) earns 3 stars, 100 s
					// (1:40) earns 2, and 130 s (2:10) earns 1. Any time past bestMinute earns 1
					// star.
					if (minutes < bestMinute || (minutes == bestMinute && seconds <= bestSeconds))
					{
						LevelCompleted.star = 3;
					}
					else if (minutes == bestMinute && seconds > bestSeconds && seconds <= bestSeconds2Stars)
					{
						LevelCompleted.star = 2;
					}
					else
					{
						LevelCompleted.star = 1;
					}
				}
				else
				{
					if (col.gameObject.tag == "fuel")
					{
						Healthbar.healthWidth = 199;
						Destroy(col.gameObject);
						AudioSource.PlayClipAtPoint(sound, new Vector3(5f, 1f, 2f));
						Time.timeScale = 1f;
					}
				}
			}
			if (col.gameObject.tag == "booster")
			{
				isReady = true;
				Instantiate(noseSpark, col.gameObject.transform.position, Quaternion.identity);
			}
		}
	}

	public virtual void Timer()
	{
		timer += Time.deltaTime;
		// Shows the time as zero-padded minutes and seconds; e.g. 75.4 s displays as "01:15".
		string minutes = Mathf.Floor(timer / 60f).ToString("00");
		string seconds = Mathf.Floor(timer % 60f).ToString("00");
		timerText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(minutes, ":"), seconds);
	}

	public virtual string TimeValue()
	{
		return timerText.text;
	}

	public virtual void OnCollisionEnter(Collision col)
	{
	}

	public virtual void InAirTime()
	{
		if (!inTheAir && !FrontLeftWheel.isGrounded)
		{
			if (!FrontRightWheel.isGrounded)
			{
				if (!BackLeftWheel.isGrounded)
				{
					if (!BackRightWheel.isGrounded)
					{
						inTheAir = true;
						jumpTime = timer;
					}
				}
			}
		}
		if (inTheAir && FrontLeftWheel.isGrounded && FrontRightWheel.isGrounded && BackLeftWheel.isGrounded)
		{
			if (BackRightWheel.isGrounded)
			{
				inTheAir = false;
				// The bonus depends on flight time: over 1.5 s and under 2 s earns 150, from 2 s
				// up to 2.5 s earns 275, and 2.5 s or more earns 500. Flights of 1.5 s or less
				// earn nothing.
				jumpTime = timer - jumpTime;
				if (jumpTime > 1.5f)
				{
					if (jumpTime < 2f)
					{
						StartCoroutine(ShowAirTime());
						airTime.text = "Air Time\n+150";
						collectedCoins = collectedCoins + 150;
						PlayerPrefs.SetInt("coins", collectedCoins);
						coins.text = RuntimeServices.op_Addition(string.Empty, collectedCoins);
					}
				}
				if (jumpTime >= 2f)
				{
					if (jumpTime < 2.5f)
					{
						StartCoroutine(ShowAirTime());
						airTime.text = "Air Time\n+275";
						collectedCoins = collectedCoins + 275;
						PlayerPrefs.SetInt("coins", collectedCoins);
						coins.text = RuntimeServices.op_Addition(string.Empty, collectedCoins);
					}
				}
				if (jumpTime >= 2.5f)
				{
					StartCoroutine(ShowAirTime());
					airTime.text = "Air Time\n+500";
					collectedCoins = collectedCoins + 500;
					PlayerPrefs.SetInt("coins", collectedCoins);
					coins.text = RuntimeServices.op_Addition(string.Empty, collectedCoins);
				}
			}
		}
	}

	public virtual IEnumerator ShowAirTime()
	{
		airTime.active = true;
		yield return new WaitForSeconds(1.5f);
		airTime.active = false;
	}
}
