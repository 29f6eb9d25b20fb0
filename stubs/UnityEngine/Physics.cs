// Plain stand-in for the Unity engine, which can't be had here: no physics simulation. Bodies and
// wheels keep what scripts and the host set, a force changes velocity for one frame, and raycasts
// test active box colliders as axis-aligned boxes.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration }

    public class Rigidbody : Component
    {
        public float mass = 1, drag, angularDrag;
        public Vector3 velocity, centerOfMass;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity = velocity + (mode == ForceMode.Force ? force / mass : force) * Time.deltaTime;
        }

        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct JointSpring
    {
        public float damper;
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float sidewaysSlip;
    }

    /// <summary>Keeps what scripts set; rpm, isGrounded and the ground hit are set by the host, and
    /// the hit is handed out only while the wheel is on the ground.</summary>
    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, rpm;
        public float radius = 0.5f, suspensionDistance = 0.3f;
        public Vector3 center;
        public JointSpring suspensionSpring;
        public bool isGrounded;
        public WheelHit groundHit;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = isGrounded ? groundHit : default(WheelHit);
            return isGrounded;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction / direction.magnitude;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        /// <summary>The nearest active, enabled box collider along the ray within the distance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit { distance = distance };
            var dir = direction / direction.magnitude;
            foreach (var go in Engine.objects)
            {
                var box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled || !go.active)
                    continue;
                var low = go.transform.position + box.center - box.size / 2;
                var high = low + box.size;
                float near = 0, far = hitInfo.distance;
                if (Slab(origin.x, dir.x, low.x, high.x, ref near, ref far) && Slab(origin.y, dir.y, low.y, high.y, ref near, ref far)
                    && Slab(origin.z, dir.z, low.z, high.z, ref near, ref far))
                    hitInfo = new RaycastHit { collider = box, point = origin + dir * near, distance = near };
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float dir, float low, float high, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-9f)
                return origin >= low && origin <= high;
            var t1 = (low - origin) / dir;
            var t2 = (high - origin) / dir;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    /// <summary>Looks along +z: a screen point (x, y) is the world point (x, y), a unit a pixel.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                var found = Engine.objects.Find(o => o.active && o.GetComponent<Camera>() != null);
                return found == null ? null : found.GetComponent<Camera>();
            }
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1)); }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public struct ContactPoint
    {
        public Collider thisCollider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts = new ContactPoint[0];
    }
}
