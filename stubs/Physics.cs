// Stand-in for the Unity engine's 2D physics (UnityEngine): box colliders, ray casts, trigger and
// collision enter messages, and bodies that move by their velocity and fall under gravity. No
// collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public Bounds bounds
        {
            // Size is not multiplied by the transform's scale and the box is not turned with the
            // object, unlike Unity, whose bounds grow with scale and enclose a rotated box.
            get { return new Bounds { center = transform.position + transform.rotation * offset, size = size }; }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>A kinematic body keeps its velocity and moves by it, without gravity or forces.</summary>
        public bool isKinematic;

        /// <summary>A force over one physics step of 0.02 s on a body of mass 1.</summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic)
            {
                velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static IEnumerable<BoxCollider2D> Colliders(IEnumerable<GameObject> live)
        {
            return live.SelectMany(o => o.components).OfType<BoxCollider2D>().Where(c => c.enabled && !c.destroyed);
        }

        /// <summary>Every collider the segment touches, nearest first, the one holding the origin included.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D box in Colliders(Engine.Objects))
            {
                Bounds b = box.bounds;
                float near = 0, far = distance;
                if (Slab(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far) && Slab(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far))
                {
                    hits.Add(new RaycastHit2D { collider = box, distance = near });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(direction) < 1e-6f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        /// <summary>Moves the bodies, then sends enter messages for pairs that began to overlap.</summary>
        internal static void Step(List<GameObject> live)
        {
            foreach (Rigidbody2D body in live.SelectMany(o => o.components).OfType<Rigidbody2D>())
            {
                if (!body.isKinematic)
                {
                    // Gravity is a fixed 9.81 downward, scaled by neither gravityScale nor mass,
                    // while Unity uses Physics2D.gravity times the body's gravityScale.
                    body.velocity.y -= 9.81f * Time.deltaTime;
                }
                body.transform.position = body.transform.position + (Vector3)body.velocity * Time.deltaTime;
            }
            List<BoxCollider2D> boxes = Colliders(live).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (!ReferenceEquals(a.transform.root, b.transform.root) && Overlap(a.bounds, b.bounds))
                    {
                        now.Add((a, b));
                        if (!contacts.Contains((a, b)))
                        {
                            Enter(a, b);
                            Enter(b, a);
                        }
                    }
                }
            }
            contacts = now;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }

        static void Enter(BoxCollider2D self, BoxCollider2D other)
        {
            if (!self.destroyed && self.gameObject.activeInHierarchy)
            {
                // Neither message needs a Rigidbody2D on either collider here, while Unity sends
                // trigger and collision messages only when at least one of the pair has a body.
                if (self.isTrigger || other.isTrigger)
                {
                    Engine.Send(self.gameObject, "OnTriggerEnter2D", other, false);
                }
                else
                {
                    Engine.Send(self.gameObject, "OnCollisionEnter2D", new Collision2D { collider = other }, false);
                }
            }
        }
    }
}
