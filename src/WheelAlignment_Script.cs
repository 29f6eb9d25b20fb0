using System;
using UnityEngine;

[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;

	public GameObject SlipPrefab;

	private float RotationValue = 0f;

	public virtual void Update()
	{
		RaycastHit val = default(RaycastHit);
		Vector3 val2 = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		// The ray reaches the suspension travel plus the radius. A hit puts the wheel centre one
		// radius above the contact point. A miss leaves it hanging at full extension.
		bool num = Physics.Raycast(val2, -CorrespondingCollider.transform.up, out val, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius);
		if (num)
		{
			transform.position = val.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
		}
		else
		{
			transform.position = val2 - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0f);
		// rpm × 6 converts revolutions per minute into degrees per second.
		RotationValue += CorrespondingCollider.rpm * 6f * Time.deltaTime;
		WheelHit val3 = default(WheelHit);
		CorrespondingCollider.GetGroundHit(out val3);
		// Sideways slip above 0.5 spawns a SlipPrefab every frame it persists.
		bool num2 = !(val3.sidewaysSlip <= 0.5f);
		if (num2)
		{
			bool num3 = SlipPrefab != null;
			if (num3)
			{
				Instantiate(SlipPrefab, val3.point, Quaternion.identity);
			}
		}
	}
}
