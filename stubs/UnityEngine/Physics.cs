// Plain stand-in for Unity's engine (UnityEngine): colliders, rigidbodies and trigger events. It
// simulates no bodies: a Rigidbody only keeps its values, and OnTriggerEnter is sent when the
// world bounds of two colliders begin to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
        FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Acceleration is handled as Force here (divided by mass), where Unity ignores mass
            // for Acceleration.
            velocity += mode == ForceMode.Impulse ? force / mass : mode == ForceMode.VelocityChange ? force : force * Time.deltaTime / mass;
        }
    }

    public class Collision { }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;

        /// <summary>A local box (center, size) whose rotated corners give the world bounds.</summary>
        internal abstract Vector3 LocalSize { get; }

        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 h = LocalSize / 2, min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return (min, max);
        }

        internal bool HasBody()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody>() != null) return true;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 LocalSize => Vector3.one * (radius * 2);
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 LocalSize => new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2);
    }

    public class MeshCollider : Collider
    {
        /// <summary>
        /// Always a unit box here, whatever the mesh; Unity uses the mesh's shape.
        /// </summary>
        internal override Vector3 LocalSize => Vector3.one;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Sends OnTriggerEnter to both objects' behaviours, disabled ones too, once per meeting.</summary>
        internal static void Step()
        {
            List<Collider> all = Host.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            touching.RemoveWhere(p => !all.Contains(p.Item1) || !all.Contains(p.Item2));
            var bounds = all.ToDictionary(c => c, c => c.Bounds());
            var body = all.ToDictionary(c => c, c => c.HasBody());
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !(body[a] || body[b])) continue;
                    var (amin, amax) = bounds[a];
                    var (bmin, bmax) = bounds[b];
                    bool overlap = amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
                    if (!overlap) { touching.Remove((a, b)); continue; }
                    if (!touching.Add((a, b))) continue;
                    Send(a, b);
                    Send(b, a);
                }
        }

        static void Send(Collider to, Collider other)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed) m.Call("OnTriggerEnter", other);
        }

        internal static void Reset() => touching.Clear();
    }
}
