/*
 * Draws a sphere gizmo of radius 1 in the Scene view at this object and at each of its children.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public virtual void OnDrawGizmos()
	{
		foreach (Transform waypoint in gameObject.GetComponentsInChildren(typeof(Transform)))
		{
			Gizmos.DrawSphere(waypoint.position, 1f);
		}
	}
}
