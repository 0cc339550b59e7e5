// Stand-in for the Unity engine's physics: bodies with a velocity, axis-aligned box colliders and
// a ray cast. The physics step itself is in Engine.cs.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None,
        FreezePositionY
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        internal Vector3 force;

        public void AddForce(Vector3 force)
        {
            this.force += force;
        }
    }

    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        public bool enabled = true;

        public Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size)); }
        }
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // hitInfo is always left empty, while Unity fills it with the hit point, distance and
            // collider.
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (Collider collider in Engine.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Bounds b = collider.bounds;
                // near starts at 0, so a box that holds the origin counts as a hit, while Unity
                // does not report colliders that a ray starts inside.
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    if (Math.Abs(d[axis]) < 1e-6f)
                    {
                        if (origin[axis] < b.min[axis] || origin[axis] > b.max[axis]) far = -1;
                        continue;
                    }
                    float t1 = (b.min[axis] - origin[axis]) / d[axis], t2 = (b.max[axis] - origin[axis]) / d[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far) return true;
            }
            return false;
        }
    }

    public struct LayerMask
    {
        /// <summary>Reads the layer names from the project's ProjectSettings/TagManager.asset.</summary>
        public static int NameToLayer(string layerName)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
            foreach (string line in File.ReadLines(path))
            {
                Match match = Regex.Match(line, @"Layer (\d+): (.+)$");
                if (match.Success && match.Groups[2].Value.Trim() == layerName) return int.Parse(match.Groups[1].Value);
            }
            return -1;
        }
    }
}
