/*
 * Draws the coin icon at coinPos at half its pixel size on every GUI pass.
 */
using System;
using UnityEngine;

[Serializable]
public class gui : MonoBehaviour
{
	public Texture2D coinTex;

	public Vector2 coinPos;

	public virtual void OnGUI()
	{
		// A clear background colour keeps GUI controls from drawing a tinted backing.
		GUI.backgroundColor = Color.clear;
		GUI.DrawTexture(new Rect(coinPos.x, coinPos.y, coinTex.width / 2, coinTex.height / 2), coinTex);
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
