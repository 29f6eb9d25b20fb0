/*
 * Keeps a wheel mesh on its WheelCollider each frame. It raycasts down from the collider centre to
 * place the mesh, then orients it from the collider's rotation, its steer angle and an accumulated
 * spin angle.
 */
using UnityEngine;

public class CarWheel : MonoBehaviour {

	public WheelCollider CorrespondingCollider;  
	private float RotationValue;
	
	void Update () 
	{
		// This code has to be attached to a wheel mesh
		RaycastHit hit  = new RaycastHit();
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
		// The ray reaches suspensionDistance plus radius. On a hit, the wheel centre sits one
		// radius above the contact point.
		if ( Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius ) )
		{
			transform.position = hit.point + ( CorrespondingCollider.transform.up * CorrespondingCollider.radius );		
		}
		else
		{
			transform.position = ColliderCenterPoint - ( CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance );		
			   // whell is mid air
			}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler( RotationValue, CorrespondingCollider.steerAngle, 0 );		
		// 360/60 is integer division and gives 6, so this adds rpm*6 degrees per second. The total
		// is never wrapped.
		RotationValue += CorrespondingCollider.rpm * ( 360 / 60 ) * Time.deltaTime;
		
		WheelHit cH = new WheelHit();
		CorrespondingCollider.GetGroundHit(out cH);
	}
}
