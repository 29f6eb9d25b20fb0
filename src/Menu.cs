/*
 * Runs a main menu and a car-selection screen built from GUITexture buttons, reading mouse clicks
 * on Windows and touches on iPhone and Android each frame. Play swaps the board texture, animates
 * the main-menu buttons out and shows the car selection after a delay, while back reverses this
 * and resets the choice to car 0. Left and right move the static carIndex across four cars. While
 * the shown car's "car" + index PlayerPrefs flag is 0, the next button becomes a buy button that
 * spends from the stored "coins" total, which OnGUI redraws every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Menu : MonoBehaviour {
public GUITexture play;
public GUITexture settings;
public GUITexture back;
public GUITexture next;
public GUITexture left;
public GUITexture carLocked;
public GUITexture right;
public GUITexture speaker;
public Texture2D[] boardTexture;
public GameObject[] cars;
[System.NonSerialized]
public static int carIndex;
[System.NonSerialized]
public static bool is_restart;
public GameObject carSelection;
/// <summary>
/// Indexed by carIndex - 1, because car 0 never gets a price; car 1 costs prices[0].
/// </summary>
public int[] prices;
public GUIText priceText;
public Texture2D coinTex;
public GUIText totalCoins;
public Vector2 coinPos;
public GUIText notEnoughCoins;
public Texture2D buyText;
public Texture2D nextText;
public Texture2D sound_muteTexture;
public Texture2D soundTexture; 
public Gallery gallery;
public AudioClip clickSound;


public void OnGUI(){
GUI.backgroundColor = Color.clear; //defaultColor for buttons
GUI.DrawTexture(new Rect(coinPos.x,coinPos.y,coinTex.width/2,coinTex.height/2),coinTex);
// Reads the stored total on every GUI pass, so a purchase shows up without any further update
// call.
totalCoins.text = ""+PlayerPrefs.GetInt("coins");

}
/// <summary>
/// Each menu load starts again at car 0. The speaker icon shows mute when audio is already paused
/// from earlier.
/// </summary>
public void Start(){
carIndex = 0;
is_restart = false;
if(AudioListener.pause)
	speaker.texture = sound_muteTexture;

}
public void Update () {

// On any platform other than these four, neither handler runs and the menu ignores input.
if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
	ForMouse();
else if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
	ForTouch();	


}
public void ForMouse(){
 // The branches are chained with else-if, so one click fires at most one button: play, back,
 // right, left, next, then speaker.
 if(Input.GetMouseButtonDown(0) && play.HitTest(Input.mousePosition)){
 	ButtonSound();
 	GameObject.Find("Board").renderer.material.mainTexture = boardTexture[1];
 	HideMainMenu(); 
 	StartCoroutine(ShowCarSeclection());

 }else if(Input.GetMouseButtonDown(0) && back.HitTest(Input.mousePosition)){
 	ButtonSound();
 	GameObject.Find("Board").renderer.material.mainTexture = boardTexture[0];
 	carLocked.active = false;
 	next.texture = nextText;
 	carIndex = 0;
 	for(var i=0;i<4;i++)
		cars[i].active = false;
	cars[carIndex].active = true;
	priceText.text = "";
 	HideCarSelection();
	StartCoroutine(ShowMainMenu());

 }else if(Input.GetMouseButtonDown(0) && right.HitTest(Input.mousePosition)){
 		ButtonSound();
	 	// At car 3 the index stays put and only the lock state is checked again. From car 1, all
	 	// four cars are hidden, the index becomes 2 and car 2 is shown.
	 	if(carIndex<3){
		 	for(var i=0;i<4;i++)
				cars[i].active = false;
		 	
		 	cars[carIndex+=1].active = true;
		}
		// GetInt returns 0 for a key that was never set, so a car that has not been bought reads
		// as locked. After a right press carIndex is at least 1, so prices[carIndex - 1] stays in
		// range.
		if(PlayerPrefs.GetInt("car"+carIndex)==0){
			carLocked.active = true;
			next.texture = buyText;
			priceText.text = "$"+prices[carIndex-1];
		}
		else{
			next.texture = nextText;
			carLocked.active = false;
			priceText.text = "";
		}
 }else if(Input.GetMouseButtonDown(0) && left.HitTest(Input.mousePosition)){
 		ButtonSound();
		if(carIndex>0){
		 	for(var i=0;i<4;i++)
				cars[i].active = false;
		  	cars[carIndex-=1].active = true;
		}
		// The carIndex > 0 test keeps car 0 unlocked and keeps the prices lookup from reaching
		// index -1.
		if(PlayerPrefs.GetInt("car"+carIndex)==0 && carIndex >0){
		 Debug.Log(PlayerPrefs.GetInt("car"+carIndex)+" index"+carIndex);
			carLocked.active = true;
			next.texture = buyText;
			priceText.text = "$"+prices[carIndex-1];
			if(carIndex==0)
				priceText.text = "";
		}
		else{
			Debug.Log("adsds "+PlayerPrefs.GetInt("car"+carIndex)+" index"+carIndex);
			next.texture = nextText;
			priceText.text = "";
			carLocked.active = false;
		}
 }else if(Input.GetMouseButtonDown(0) && next.HitTest(Input.mousePosition)){
 			// The button's mode is read from the name of its current texture, so the assets must
 			// be named "next" and "buy".
 			if(next.texture.name == "next"){
 				ButtonSound();
 				StartCoroutine(gallery.ShowButtons());
 				GameObject.Find("Camera").animation.Play("cameraMove");
 				HideCarSelection();

 			}else if(next.texture.name == "buy"){
 				ButtonSound();
 				// With 1200 coins on car 2 and prices[1] = 1000, the stored total drops to 200 and
 				// "car2" is set to 1, which unlocks the car for good.
 				if(PlayerPrefs.GetInt("coins")>=prices[carIndex-1]){
		 			var c = PlayerPrefs.GetInt("coins");
				 	c-=prices[carIndex-1];
				 	totalCoins.text = ""+c;
				 	PlayerPrefs.SetInt("coins",c);
				 	carLocked.active = false;
				 	priceText.text = "";
				 	next.texture = nextText;
				 	PlayerPrefs.SetInt("car"+carIndex,1);
				Debug.Log("Buy");
				}else
					StartCoroutine(NotEnoughCoins());
				}
 }else if(Input.GetMouseButtonDown(0) && speaker.HitTest(Input.mousePosition)){
 	 	ButtonSound();
		if(speaker.texture.name == "sound"){
				AudioListener.pause = true;
				speaker.texture = sound_muteTexture;	
		}else if(speaker.texture.name == "sound_mute"){
			AudioListener.pause = false;
			this.gameObject.audio.Play();
			speaker.texture = soundTexture;	
		}

 }

}
/// <summary>
/// Handles every touch in the frame. A touch in the Began phase acts like a click and tints the
/// pressed button blue.
/// </summary>
public void ForTouch(){

if (Input.touchCount > 0) {
	foreach (Touch touch in Input.touches) {
	if(touch.phase == TouchPhase.Began){

	 if(play.HitTest(touch.position)){
	  play.color = Color.blue;
 	ButtonSound();
 	GameObject.Find("Board").renderer.material.mainTexture = boardTexture[1];
 	HideMainMenu(); 
 	StartCoroutine(ShowCarSeclection());

 }
 else if(settings.HitTest(touch.position)){
	  settings.color = Color.blue;
 	ButtonSound();
 	HideMainMenu(); 

 	// Settings hides the main menu and opens an external page in the browser.
 	Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.hillclimb3d");

 }else if(back.HitTest(touch.position)){
	  this.back.color = Color.blue;
 	ButtonSound();
 	GameObject.Find("Board").renderer.material.mainTexture = boardTexture[0];
 	carLocked.active = false;
 	next.texture = nextText;
 	carIndex = 0;
 	for(var i=0;i<4;i++)
		cars[i].active = false;
	cars[carIndex].active = true;
	priceText.text = "";
 	HideCarSelection();
	StartCoroutine(ShowMainMenu());

 }else if(left.HitTest(touch.position)){
 		ButtonSound();
 		left.color = Color.blue;
		if(carIndex>0){
		 	for(var i=0;i<4;i++)
				cars[i].active = false;
		  	cars[carIndex-=1].active = true;
		}
		if(PlayerPrefs.GetInt("car"+carIndex)==0 && carIndex >0){
		 Debug.Log(PlayerPrefs.GetInt("car"+carIndex)+" index"+carIndex);
			carLocked.active = true;
			next.texture = buyText;
			priceText.text = "$"+prices[carIndex-1];
			if(carIndex==0)
				priceText.text = "";
		}
		else{
			Debug.Log("adsds "+PlayerPrefs.GetInt("car"+carIndex)+" index"+carIndex);
			next.texture = nextText;
			priceText.text = "";
			carLocked.active = false;
		}
 }else if(right.HitTest(touch.position)){
	  right.color = Color.blue;
 		ButtonSound();
	 	if(carIndex<3){
		 	for(var i=0;i<4;i++)
				cars[i].active = false;
		 	
		 	cars[carIndex+=1].active = true;
		}
		if(PlayerPrefs.GetInt("car"+carIndex)==0){
			carLocked.active = true;
			next.texture = buyText;
			priceText.text = "$"+prices[carIndex-1];
		}
		else{
			next.texture = nextText;
			carLocked.active = false;
			priceText.text = "";

		}
 }else if(next.HitTest(touch.position)){
 			if(next.texture.name == "next"){
 				ButtonSound();
 				StartCoroutine(gallery.ShowButtons());
 				GameObject.Find("Camera").animation.Play("cameraMove");
 				HideCarSelection();

 			}else if(next.texture.name == "buy"){
 				ButtonSound();
 				if(PlayerPrefs.GetInt("coins")>=prices[carIndex-1]){
		 			var c = PlayerPrefs.GetInt("coins");
				 	c-=prices[carIndex-1];
				 	totalCoins.text = ""+c;
				 	PlayerPrefs.SetInt("coins",c);
				 	PlayerPrefs.SetInt("car"+carIndex,1);
				 	carLocked.active = false;
				 	priceText.text = "";
				 	next.texture = nextText;
				Debug.Log("Buy");
				}else
					StartCoroutine(NotEnoughCoins());

 			}
 }else if(speaker.HitTest(touch.position)){
 	 	ButtonSound();
		if(speaker.texture.name == "sound"){
				AudioListener.pause = true;
				speaker.texture = sound_muteTexture;	
		}else if(speaker.texture.name == "sound_mute"){
			AudioListener.pause = false;
			this.gameObject.audio.Play();
			speaker.texture = soundTexture;	
		}

 }

}

// Ended resets the tint that Began set on every button.
if(touch.phase == TouchPhase.Ended){
	play.color = Color.gray;
	settings.color = Color.gray;
	back.color = Color.gray;
	left.color = Color.gray;
	right.color = Color.gray;

}
}
}
// Escape, which is also the Android back key, quits the application from the menu.
if(Input.GetKeyDown(KeyCode.Escape))
	Application.Quit();
}

/// <summary>
/// The one-second wait lets the car-selection hide animations play before the menu buttons slide
/// back in.
/// </summary>
public IEnumerator ShowMainMenu(){
 Debug.Log("");
yield return new WaitForSeconds(1.0f);
play.animation.Play("PlayButton");
settings.animation.Play("settings");
}
public void HideMainMenu(){
play.animation.Play("PlayButton2");
settings.animation.Play("settings2");
}
/// <summary>
/// Waits two seconds for the main-menu exit animations, then enables the selection object before
/// its buttons animate in.
/// </summary>
public IEnumerator ShowCarSeclection(){
 Debug.Log("");
yield return new WaitForSeconds(2.0f);
carSelection.active = true;
left.animation.Play("left");
right.animation.Play("right");
next.animation.Play("next");
back.animation.Play("back");


}

public void HideCarSelection(){
left.animation.Play("left2");
right.animation.Play("right2");
next.animation.Play("next2");
back.animation.Play("back2");
}
/// <summary>
/// Shows the message for two seconds. A second tap during that time starts another coroutine, and
/// whichever finishes first hides the message.
/// </summary>
public IEnumerator NotEnoughCoins(){
	notEnoughCoins.active = true;
	yield return new WaitForSeconds(2);
	notEnoughCoins.active = false;
}

public void ButtonSound(){
	// PlayOneShot lets quick repeated clicks overlap instead of cutting each other off.
	audio.PlayOneShot(clickSound);
}
}
