/*
 * Moves a visible wheel model to match its wheel collider each frame. It places the model by
 * suspension travel, turns it by steering and rolling, and spawns a slip-mark prefab where the
 * tyre slides sideways.
 */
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
		RaycastHit hit = default(RaycastHit);
		Vector3 colliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		// The ray runs down the collider's local up axis for the suspension distance plus the
		// radius. On a hit, the wheel's centre sits one radius above the ground. Otherwise the
		// wheel hangs at full suspension extension.
		if (Physics.Raycast(colliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
		{
			transform.position = hit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
		}
		else
		{
			transform.position = colliderCenterPoint - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0f);
		// Multiplying rpm by 6 gives degrees per second, since 360°/60 s = 6; e.g. 100 rpm adds
		// 600° per second.
		RotationValue += CorrespondingCollider.rpm * 6f * Time.deltaTime;
		WheelHit wheelHit = default(WheelHit);
		CorrespondingCollider.GetGroundHit(out wheelHit);
		// A new prefab is created on every frame the slip stays above 0.5, so a long slide leaves
		// a trail of copies.
		if (wheelHit.sidewaysSlip > 0.5f)
		{
			if (SlipPrefab != null)
			{
				Instantiate(SlipPrefab, wheelHit.point, Quaternion.identity);
			}
		}
	}
}
