using UnityEngine;

[System.Serializable]
public class Next : MonoBehaviour {
public GUITexture next;
public Texture2D[] next_tex;
public AudioClip click;
public int nextLevelNum;


public void Start () {

}

/// <summary>
/// A touch starting on the button restores normal time before the next scene loads, since the
/// finish may have left time paused.
/// </summary>
public void Update () {
	if(Input.touchCount>0){
	  foreach(Touch touch in Input.touches){
	  if(touch.phase == TouchPhase.Began){
	   if(next.HitTest(touch.position)){
			Time.timeScale = 1;
			// The gallery index follows the level loaded, so finishing it can unlock the next one.
			Gallery.scenIndex = nextLevelNum - 1;
			// The scene name is built from the number, so nextLevelNum 3 loads "Level3".
			Application.LoadLevel("Level"+nextLevelNum);
		}
	   }
	  }	
	}
}
}
