// Stand-in for Unity's physics (UnityEngine): box colliders, triggers, rigidbody motion, raycast and
// overlap, done plainly (axis-aligned boxes, rotation ignored), for running the game's scripts without Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse = 1
    }

    public class Collider : Component
    {
        bool enabledFlag = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return enabledFlag; }
            set { enabledFlag = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return gameObject.GetComponentInParent<Rigidbody>(); }
        }

        /// <summary>
        /// Only BoxCollider overrides this, so a collider of any other kind, MeshCollider included,
        /// is never hit by Raycast or OverlapSphere and never triggers here, unlike in Unity.
        /// </summary>
        internal virtual bool GetBox(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
            return false;
        }

        internal bool Live
        {
            get { return !destroyed && enabledFlag && gameObject.activeInHierarchy; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 middle = transform.position + Vector3.Scale(center, scale);
            Vector3 half = Vector3.Scale(size, scale) * 0.5f;
            half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
            min = middle - half;
            max = middle + half;
            return true;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public bool useGravity = true;
        public bool isKinematic;

        /// <summary>
        /// An impulse (on a mass of 1) away from the explosion, falling off with distance to nothing
        /// at its radius, lifted from a point upwardsModifier below the centre.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            if (isKinematic)
            {
                return;
            }
            Vector3 origin = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 away = transform.position - origin;
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            velocity += away.normalized * explosionForce * falloff;
        }

        /// <summary>
        /// The position is set at once; Unity moves a body given MovePosition during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>
        /// Only gravity and velocity act here, with no drag, mass or contact, so bodies pass
        /// through solid colliders and OnCollision messages never come, unlike in Unity.
        /// </summary>
        internal void Move(float dt)
        {
            if (isKinematic)
            {
                return;
            }
            if (useGravity)
            {
                velocity += Physics.gravity * dt;
            }
            transform.position += velocity * dt;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 normal;
        public Collider collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        /// <summary>The layer collision matrix: bit j of entry i is set when layers i and j ignore each other.</summary>
        static readonly int[] ignoredLayers = new int[32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
            {
                ignoredLayers[layer1] |= 1 << layer2;
                ignoredLayers[layer2] |= 1 << layer1;
            }
            else
            {
                ignoredLayers[layer1] &= ~(1 << layer2);
                ignoredLayers[layer2] &= ~(1 << layer1);
            }
        }

        struct Box
        {
            public Collider collider;
            public Vector3 min;
            public Vector3 max;
        }

        static List<Box> Boxes()
        {
            List<Box> boxes = new List<Box>();
            foreach (Component c in Engine.components)
            {
                Collider collider = c as Collider;
                Vector3 min, max;
                if (collider != null && collider.Live && collider.GetBox(out min, out max))
                {
                    boxes.Add(new Box { collider = collider, min = min, max = max });
                }
            }
            return boxes;
        }

        /// <summary>One fixed step: rigidbodies move, then trigger pairs (of layers that meet) are found and reported.</summary>
        internal static void Step(float dt)
        {
            foreach (Component c in Engine.components.ToList())
            {
                if (c is Rigidbody body && !body.destroyed && body.gameObject.activeInHierarchy)
                {
                    body.Move(dt);
                }
            }
            List<Box> boxes = Boxes();
            boxes.Sort((a, b) => a.min.z.CompareTo(b.min.z));
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < boxes.Count; i++)
            {
                Box a = boxes[i];
                for (int j = i + 1; j < boxes.Count && boxes[j].min.z <= a.max.z; j++)
                {
                    Box b = boxes[j];
                    if (!a.collider.isTrigger && !b.collider.isTrigger)
                    {
                        continue;
                    }
                    if ((ignoredLayers[a.collider.gameObject.layer] & (1 << b.collider.gameObject.layer)) != 0)
                    {
                        continue;
                    }
                    if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y)
                    {
                        continue;
                    }
                    // Unity sends trigger messages only when one of the pair has a Rigidbody; here
                    // a pair needs none.
                    Rigidbody ra = a.collider.attachedRigidbody, rb = b.collider.attachedRigidbody;
                    if (ra != null && ra == rb)
                    {
                        continue;
                    }
                    now.Add(a.collider.GetInstanceID() < b.collider.GetInstanceID() ? Tuple.Create(a.collider, b.collider) : Tuple.Create(b.collider, a.collider));
                }
            }
            foreach (Tuple<Collider, Collider> pair in now.ToList())
            {
                if (!touching.Contains(pair))
                {
                    touching.Add(pair);
                    Report(pair, "OnTriggerEnter");
                }
            }
            foreach (Tuple<Collider, Collider> pair in touching.ToList())
            {
                if (!now.Contains(pair))
                {
                    touching.Remove(pair);
                    if (pair.Item1.Live && pair.Item2.Live)
                    {
                        Report(pair, "OnTriggerExit");
                    }
                }
            }
        }

        static void Report(Tuple<Collider, Collider> pair, string message)
        {
            Send(pair.Item1, pair.Item2, message);
            Send(pair.Item2, pair.Item1, message);
        }

        static void Send(Collider self, Collider other, string message)
        {
            if (!self.Live || !other.Live)
            {
                return;
            }
            List<GameObject> targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                targets.Add(body.gameObject);
            }
            foreach (GameObject target in targets)
            {
                foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
                {
                    if (!b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        Messages.Send(b, message, other);
                    }
                }
            }
        }

        /// <summary>A fresh world: nothing touching, and every layer meets every other.</summary>
        internal static void Clear()
        {
            touching.Clear();
            Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        /// <summary>The nearest box that the ray enters, with that face's normal; a box holding the origin is skipped.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool found = false;
            foreach (Box box in Boxes())
            {
                float enter = 0f;
                float exit = float.PositiveInfinity;
                int axisOfEntry = -1;
                bool inside = true;
                bool miss = false;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = ray.origin[axis], d = ray.direction[axis], lo = box.min[axis], hi = box.max[axis];
                    if (o < lo || o > hi)
                    {
                        inside = false;
                    }
                    if (Mathf.Abs(d) < 1e-8f)
                    {
                        if (o < lo || o > hi)
                        {
                            miss = true;
                        }
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (t1 > t2)
                    {
                        float swap = t1;
                        t1 = t2;
                        t2 = swap;
                    }
                    if (t1 > enter)
                    {
                        enter = t1;
                        axisOfEntry = axis;
                    }
                    exit = Mathf.Min(exit, t2);
                }
                if (inside || miss || enter > exit || axisOfEntry < 0 || enter > best)
                {
                    continue;
                }
                Vector3 normal = Vector3.zero;
                normal[axisOfEntry] = ray.direction[axisOfEntry] > 0f ? -1f : 1f;
                best = enter;
                found = true;
                hitInfo = new RaycastHit { collider = box.collider, normal = normal };
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Box box in Boxes())
            {
                Vector3 closest = new Vector3(
                    Mathf.Clamp(position.x, box.min.x, box.max.x),
                    Mathf.Clamp(position.y, box.min.y, box.max.y),
                    Mathf.Clamp(position.z, box.min.z, box.max.z));
                if ((closest - position).sqrMagnitude <= radius * radius)
                {
                    found.Add(box.collider);
                }
            }
            return found.ToArray();
        }
    }
}
