// Stand-in for the Unity engine, not Unity itself: physics values only, no simulation. A body that
// isn't kinematic moves by its velocity each fixed step; the ground is flat at y = 0.
namespace UnityEngine
{
    public enum ForceMode { Impulse = 1 }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass, velocity;
        public bool isKinematic;

        /// <summary>An impulse on a body of mass 1 adds to its velocity.</summary>
        public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public struct WheelHit { public Vector3 point; }

    /// <summary>Keeps the values it is given; touches the ground when its centre is within its radius of y = 0.</summary>
    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, rpm, radius = 0.5f;

        public bool GetGroundHit(out WheelHit hit)
        {
            var p = transform.position;
            hit = new WheelHit { point = new Vector3(p.x, 0, p.z) };
            return enabled && p.y <= radius;
        }
    }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit { public Vector3 point; }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            if (ray.origin.y < 0 || ray.direction.y >= 0) return false;
            hit.point = ray.origin + ray.direction * (ray.origin.y / -ray.direction.y);
            return true;
        }
    }
}
