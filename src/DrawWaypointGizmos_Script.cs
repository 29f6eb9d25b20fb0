using System.Collections;
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public virtual void OnDrawGizmos()
	{
		// GetComponentsInChildren includes this object's own Transform, so the parent gets a
		// sphere too.
		IEnumerator enumerator = gameObject.GetComponentsInChildren(typeof(Transform)).GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform waypoint = (Transform)enumerator.Current;
			Gizmos.DrawSphere(waypoint.position, 1f);
		}
	}
}
