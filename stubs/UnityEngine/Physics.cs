// Stand-in for the Unity engine (not Unity's code): plain physics with overlap checks and no solver.
// Sphere and box colliders; a box is treated as axis-aligned.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        [NonSerialized] internal Vector3? movePosition;
        [NonSerialized] internal Quaternion? moveRotation;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MovePosition(Vector3 position) { movePosition = position; }
        public void MoveRotation(Quaternion rot) { moveRotation = rot; }
        /// <summary>
        /// Does nothing, since no body sleeps here; Unity wakes a sleeping body.
        /// </summary>
        public void WakeUp() { }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body) return body;
                }
                return null;
            }
        }
        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal abstract Vector3 ClosestPoint(Vector3 point);
        internal abstract bool Overlaps(Collider other);
        internal abstract float? Cast(Ray ray);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 d = point - WorldCenter;
            return d.magnitude <= WorldRadius ? point : WorldCenter + d.normalized * WorldRadius;
        }
        internal override bool Overlaps(Collider other)
        {
            return (other.ClosestPoint(WorldCenter) - WorldCenter).magnitude <= WorldRadius;
        }
        internal override float? Cast(Ray ray)
        {
            Vector3 oc = ray.origin - WorldCenter;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - WorldRadius * WorldRadius;
            float disc = b * b - c;
            if (disc < 0) return null;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0) t = -b + (float)Math.Sqrt(disc);
            return t >= 0 ? t : (float?)null;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        Vector3 Half { get { var s = Vector3.Scale(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; } }
        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 c = WorldCenter, h = Half;
            return new Vector3(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y), Mathf.Clamp(point.z, c.z - h.z, c.z + h.z));
        }
        internal override bool Overlaps(Collider other)
        {
            if (other is SphereCollider) return other.Overlaps(this);
            var o = (BoxCollider)other;
            Vector3 d = o.WorldCenter - WorldCenter, h = Half + o.Half;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }
        internal override float? Cast(Ray ray)
        {
            Vector3 c = WorldCenter, h = Half;
            float near = float.MinValue, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return null; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || far < 0) return null;
            return Math.Max(near, 0);
        }
    }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] Live()
        {
            return Engine.objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (var c in Live())
            {
                float? t = c.Cast(ray);
                if (t.HasValue && t.Value <= maxDistance && t.Value < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = t.Value, point = ray.origin + ray.direction * t.Value, collider = c };
            }
            return hitInfo.collider != null;
        }

        internal static void Reset() { touching.Clear(); }

        /// <summary>
        /// One physics step: bodies move, drag slows them, then the pairs that began or stopped
        /// overlapping get their collision and trigger messages.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (var body in Engine.objects.Where(o => o && o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b).ToArray())
            {
                // No gravity is applied, unlike Unity, where a body with useGravity set, the
                // default, falls each step.
                body.position = body.movePosition ?? body.position + body.velocity * dt;
                if (body.moveRotation.HasValue) body.rotation = body.moveRotation.Value;
                body.movePosition = null; body.moveRotation = null;
                body.velocity *= Math.Max(0, 1 - body.drag * dt);
            }
            var colliders = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((!a.attachedRigidbody && !b.attachedRigidbody) || a.attachedRigidbody == b.attachedRigidbody || (a.isTrigger && b.isTrigger)) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            // Only Enter and Exit are sent; Unity also sends OnTriggerStay and OnCollisionStay
            // each step while a pair keeps touching.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray()) Notify(pair, "Enter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy).ToArray()) Notify(pair, "Exit");
            touching = now;
        }

        static void Notify((Collider, Collider) pair, string phase)
        {
            Collider a = pair.Item1, b = pair.Item2;
            if (a.isTrigger || b.isTrigger)
            {
                Tell(a, "OnTrigger" + phase, b);
                Tell(b, "OnTrigger" + phase, a);
                return;
            }
            // Solid pairs never get OnCollisionExit here, unlike Unity, which sends it when they
            // separate.
            if (phase != "Enter") return;
            Vector3 point = (a.ClosestPoint(b.WorldCenter) + b.ClosestPoint(a.WorldCenter)) / 2;
            var contacts = new[] { new ContactPoint { point = point } };
            Tell(a, "OnCollisionEnter", new Collision { collider = b, contacts = contacts });
            Tell(b, "OnCollisionEnter", new Collision { collider = a, contacts = contacts });
        }

        static void Tell(Collider c, string message, object arg)
        {
            if (c.gameObject.activeInHierarchy) c.gameObject.SendMessage(message, arg);
        }
    }
}
