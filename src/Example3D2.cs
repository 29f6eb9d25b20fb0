/*
 * Each frame sets this object's yaw from the swipe control's smoothed value, keeping its other two
 * angles.
 */
using System;
using UnityEngine;

[Serializable]
public class Example3D2 : MonoBehaviour
{
	public SwipeControlFor3D swipeCtrl;

	public virtual void Update()
	{
		// smoothValue × 90 sets yaw directly, e.g. 1 gives 90°.
		float yaw = swipeCtrl.smoothValue * 90f;
		Vector3 angles = transform.eulerAngles;
		angles.y = yaw;
		transform.eulerAngles = angles;
	}
}
