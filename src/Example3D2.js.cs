using System;
using UnityEngine;

[Serializable]
public class Example3D2 : MonoBehaviour
{
	public SwipeControlFor3D swipeCtrl;

	public virtual void Update()
	{
		// smoothValue × 90 sets yaw directly, e.g. 1 gives 90°.
		float num = swipeCtrl.smoothValue * 90f;
		Vector3 val = transform.eulerAngles;
		float num2 = (val.y = num);
		Vector3 vector = (transform.eulerAngles = val);
	}
}
