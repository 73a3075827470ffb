// Stand-in for the Unity engine (UnityEngine): plain rigid bodies, sphere colliders, contacts and ray casts, written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        internal Vector3 force;
        public void AddForce(Vector3 f) { force += f; }
        internal void Integrate(float dt)
        {
            var f = force; force = Vector3.zero;
            if (isKinematic) return;
            velocity += f / (mass > 0 ? mass : 1) * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            transform.position += velocity * dt;
            if (angularVelocity != Vector3.zero && (constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation)
                transform.rotation = Quaternion.Euler(angularVelocity * (Mathf.Rad2Deg * dt)) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center = Vector3.zero;
        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        internal static HashSet<long> contacts = new HashSet<long>();

        static List<SphereCollider> Spheres()
        {
            var l = new List<SphereCollider>();
            foreach (var c in Object.FindObjectsOfType<SphereCollider>()) if (c.enabled) l.Add(c);
            return l;
        }

        internal static void Step(float dt)
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(dt);
            var cs = Spheres();
            var now = new HashSet<long>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    SphereCollider a = cs[i], b = cs[j];
                    if (a.destroyed || b.destroyed || !a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynA = ra != null && !ra.isKinematic, dynB = rb != null && !rb.isKinematic;
                    if (!trigger && !dynA && !dynB) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    Vector3 d = b.WorldCenter - a.WorldCenter;
                    float dist = d.magnitude, sum = a.WorldRadius + b.WorldRadius;
                    bool was = contacts.Contains(key);
                    if (!(dist < sum || (was && !trigger && dist <= sum + 0.01f))) continue;
                    now.Add(key);
                    Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;
                    if (!trigger)
                    {
                        Vector3 n = dist > 1e-6f ? d / dist : Vector3.up;
                        float pen = Mathf.Max(0, sum - dist), share = dynA && dynB ? 0.5f : 1f;
                        if (dynA && dynB) { float rel = Vector3.Dot(vb - va, n), k = -rel / (1 / ra.mass + 1 / rb.mass); if (rel < 0) { ra.velocity -= n * (k / ra.mass); rb.velocity += n * (k / rb.mass); } }
                        else if (dynA) { float v = Vector3.Dot(va, n); if (v > 0) ra.velocity -= n * v; }
                        else { float v = Vector3.Dot(vb, n); if (v < 0) rb.velocity -= n * v; }
                        if (dynA) ra.transform.position -= n * (pen * share);
                        if (dynB) rb.transform.position += n * (pen * share);
                    }
                    if (was) continue;
                    if (trigger)
                    {
                        Notify(a, ra, "OnTriggerEnter", b);
                        Notify(b, rb, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Notify(a, ra, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb });
                        Notify(b, rb, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va });
                    }
                }
            contacts = now;
        }

        static void Notify(Collider c, Rigidbody r, string m, object arg)
        {
            var gos = new List<GameObject> { c.gameObject };
            if (r != null && r.gameObject != c.gameObject) gos.Add(r.gameObject);
            foreach (var go in gos)
                foreach (var comp in go.comps.ToArray())
                    if (comp is MonoBehaviour b && !b.destroyed && b.awoken && b.gameObject.activeInHierarchy) EngineHost.Call(b, m, arg);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            Vector3 dir = ray.direction.normalized;
            foreach (var c in Spheres())
            {
                Vector3 oc = ray.origin - c.WorldCenter;
                float r = c.WorldRadius, bq = Vector3.Dot(oc, dir), cq = oc.sqrMagnitude - r * r, disc = bq * bq - cq;
                if (disc < 0 || cq <= 0) continue;
                float t = -bq - Mathf.Sqrt(disc);
                if (t < 0 || t > distance || (hit && t >= hitInfo.distance)) continue;
                hit = true;
                hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + dir * t };
            }
            return hit;
        }
    }
}
