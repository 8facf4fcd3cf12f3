// Stand-in for the Unity engine's physics: bodies moved by their velocities, box colliders, contacts and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's ForceMode also has Impulse, which this enum lacks.
    /// </summary>
    public enum ForceMode { Force, Acceleration, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public float mass = 1f;

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }
    }

    /// <summary>A box collider.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body) return body;
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Quaternion q = transform.rotation;
                Vector3 e = size * 0.5f, ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
                Vector3 extents = new Vector3(
                    Math.Abs(ax.x) * e.x + Math.Abs(ay.x) * e.y + Math.Abs(az.x) * e.z,
                    Math.Abs(ax.y) * e.x + Math.Abs(ay.y) * e.y + Math.Abs(az.y) * e.z,
                    Math.Abs(ax.z) * e.x + Math.Abs(ay.z) * e.y + Math.Abs(az.z) * e.z);
                return new Bounds(transform.position + q * center, extents * 2f);
            }
        }

        /// <summary>Distance along a unit ray to this box, or -1 when it misses or starts inside.</summary>
        internal float Intersect(Vector3 origin, Vector3 direction)
        {
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 o = inverse * (origin - (transform.position + transform.rotation * center)), d = inverse * direction;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2f, size.y / 2f, size.z / 2f };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return -1f;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return far < near || near < 0f ? -1f : near;
        }
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float motorTorque;

        // A wheel is a ray, not a box: it takes no part in contacts or in other rays.
        public WheelCollider() { size = Vector3.zero; }

        public bool isGrounded
        {
            get
            {
                RaycastHit hit;
                return Physics.Cast(transform.position, -transform.up, out hit, radius, Physics.DefaultRaycastLayers, attachedRigidbody);
            }
        }
    }

    public class Collision
    {
        /// <summary>
        /// Unity's Collision also carries the contact points, the relative velocity and the other
        /// collider; this stub fills in only these two.
        /// </summary>
        public GameObject gameObject { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Unity's RaycastHit also carries distance and normal, which this stub leaves out.
        /// </summary>
        public Vector3 point;
        public Collider collider;
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Transform transform { get { Rigidbody body = rigidbody; return body ? body.transform : collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Cast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers, null);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, layerMask, null);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Cast(origin, direction, out hit, maxDistance, DefaultRaycastLayers, null);
        }

        internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, Rigidbody skipBody)
        {
            hitInfo = new RaycastHit();
            Vector3 unit = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in ActiveColliders())
            {
                if (((1 << c.gameObject.layer) & layerMask) == 0 || (skipBody && c.attachedRigidbody == skipBody)) continue;
                float distance = c.Intersect(origin, unit);
                if (distance < 0f || distance > maxDistance || distance >= best) continue;
                best = distance;
                hitInfo = new RaycastHit { point = origin + unit * distance, collider = c };
            }
            return hitInfo.collider != null;
        }

        internal static List<Collider> ActiveColliders()
        {
            return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
                .Where(c => c.size != Vector3.zero).ToList();
        }

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        /// <summary>One fixed step: move the bodies, then report the boxes that began or stopped overlapping.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (body.isKinematic) continue;
                // Bodies move only by their own velocity here; this stub applies no gravity, drag
                // or contact response, unlike Unity, where a body with useGravity falls and
                // colliding bodies are pushed apart.
                body.transform.position += body.velocity * dt;
                float speed = body.angularVelocity.magnitude;
                if (speed > 0f) body.transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, body.angularVelocity) * body.transform.rotation;
            }

            List<Collider> colliders = ActiveColliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if ((!bodyA && !bodyB) || bodyA == bodyB || !Overlap(a.bounds, b.bounds)) continue;
                    (Collider, Collider) pair = a.order < b.order ? (a, b) : (b, a);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Tell(a, "OnTriggerEnter", b);
                        Tell(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Tell(a, "OnCollisionEnter", new Collision { gameObject = bodyB ? bodyB.gameObject : b.gameObject, rigidbody = bodyB });
                        Tell(b, "OnCollisionEnter", new Collision { gameObject = bodyA ? bodyA.gameObject : a.gameObject, rigidbody = bodyA });
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching)
            {
                if (now.Contains((a, b)) || !a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                // Only triggers get an exit message here; Unity also sends OnCollisionExit when
                // solid colliders part, and sends Stay messages on each step, which this stub
                // never does.
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a, "OnTriggerExit", b);
                    Tell(b, "OnTriggerExit", a);
                }
            }
            touching = now;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
        }

        /// <summary>A contact message goes to the collider's object and to its body's object.</summary>
        static void Tell(Collider to, string message, object argument)
        {
            List<GameObject> targets = new List<GameObject> { to.gameObject };
            Rigidbody body = to.attachedRigidbody;
            if (body && body.gameObject != to.gameObject) targets.Add(body.gameObject);
            foreach (GameObject target in targets)
                foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
                    if (script.awoken) Engine.Send(script, message, argument);
        }
    }
}
