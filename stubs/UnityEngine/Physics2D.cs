// Stand-in for the Unity engine: plain 2D physics. Colliders are axis-aligned boxes; bodies fall,
// move by their velocity and stop against solid colliders; trigger and collision messages follow.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;

        /// <summary>The body on this object or its nearest ancestor, or null.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal float Min(int axis) => Center(axis) - (axis == 0 ? size.x : size.y) / 2;
        internal float Max(int axis) => Center(axis) + (axis == 0 ? size.x : size.y) / 2;

        private float Center(int axis)
        {
            Vector3 position = transform.position;
            return axis == 0 ? position.x + offset.x : position.y + offset.y;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            return Engine.layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity here is a fixed float along y, while Unity's Physics2D.gravity is a settable
        /// Vector2 with this default y value.
        /// </summary>
        public const float gravity = -9.81f;
        private const float skin = 1e-4f;

        private static HashSet<(Collider2D, Collider2D)> triggerPairs = new HashSet<(Collider2D, Collider2D)>();
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>An active collider on a layer of the mask that the circle touches, or null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D collider in Colliders())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                float dx = point.x - Math.Clamp(point.x, collider.Min(0), collider.Max(0));
                float dy = point.y - Math.Clamp(point.y, collider.Min(1), collider.Max(1));
                if (dx * dx + dy * dy <= radius * radius)
                {
                    return collider;
                }
            }
            return null;
        }

        internal static void Clear()
        {
            triggerPairs.Clear();
            contacts.Clear();
        }

        private static List<Collider2D> Colliders()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (Component component in Engine.Active())
            {
                if (component is Collider2D collider)
                {
                    colliders.Add(collider);
                }
            }
            return colliders;
        }

        internal static void Step()
        {
            List<Collider2D> colliders = Colliders();
            foreach (Component component in Engine.Active())
            {
                if (component is Rigidbody2D body)
                {
                    body.velocity.y += gravity * body.gravityScale * Engine.deltaTime;
                    Separate(body, colliders);
                    Move(body, colliders, 0);
                    Move(body, colliders, 1);
                }
            }

            var touching = new HashSet<(Collider2D, Collider2D)>();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    Rigidbody2D bodyA = a.attachedRigidbody;
                    Rigidbody2D bodyB = b.attachedRigidbody;
                    if (bodyA == bodyB)
                    {
                        continue;
                    }
                    if (!a.isTrigger && !b.isTrigger && Gap(a, b, 0) <= 1e-3f && Gap(a, b, 1) <= 1e-3f)
                    {
                        touching.Add((a, b));
                    }
                    else if ((a.isTrigger || b.isTrigger) && Gap(a, b, 0) < 0 && Gap(a, b, 1) < 0)
                    {
                        overlapping.Add((a, b));
                    }
                }
            }

            foreach ((Collider2D a, Collider2D b) in touching)
            {
                if (!contacts.Contains((a, b)))
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            // Solid contacts only ever produce OnCollisionEnter2D. Unlike Unity, no
            // OnCollisionStay2D or OnCollisionExit2D follows.
            contacts = touching;

            foreach ((Collider2D a, Collider2D b) in triggerPairs)
            {
                if (!overlapping.Contains((a, b)))
                {
                    Send(a, "OnTriggerExit2D", b);
                    Send(b, "OnTriggerExit2D", a);
                }
            }
            foreach ((Collider2D a, Collider2D b) in overlapping)
            {
                if (!triggerPairs.Contains((a, b)))
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                Send(a, "OnTriggerStay2D", b);
                Send(b, "OnTriggerStay2D", a);
            }
            triggerPairs = overlapping;
        }

        /// <summary>Negative while the boxes overlap on that axis, the distance between them otherwise.</summary>
        private static float Gap(Collider2D a, Collider2D b, int axis)
        {
            return Math.Max(a.Min(axis), b.Min(axis)) - Math.Min(a.Max(axis), b.Max(axis));
        }

        /// <summary>Pushes the body out of the solid colliders it was put into, along the shorter way.</summary>
        private static void Separate(Rigidbody2D body, List<Collider2D> colliders)
        {
            foreach (Collider2D mine in colliders)
            {
                foreach (Collider2D other in colliders)
                {
                    if (mine.isTrigger || other.isTrigger || mine.attachedRigidbody != body || other.attachedRigidbody == body || Gap(mine, other, 0) > -skin || Gap(mine, other, 1) > -skin)
                    {
                        continue;
                    }
                    int axis = Gap(mine, other, 0) > Gap(mine, other, 1) ? 0 : 1;
                    float push = mine.Max(axis) + mine.Min(axis) < other.Max(axis) + other.Min(axis) ? other.Min(axis) - mine.Max(axis) : other.Max(axis) - mine.Min(axis);
                    body.transform.position += axis == 0 ? new Vector3(push, 0, 0) : new Vector3(0, push, 0);
                }
            }
        }

        /// <summary>Moves the body along one axis, stopping at the first solid collider in the way.</summary>
        private static void Move(Rigidbody2D body, List<Collider2D> colliders, int axis)
        {
            float move = (axis == 0 ? body.velocity.x : body.velocity.y) * Engine.deltaTime;
            if (move == 0)
            {
                return;
            }
            bool blocked = false;
            foreach (Collider2D mine in colliders)
            {
                if (mine.isTrigger || mine.attachedRigidbody != body)
                {
                    continue;
                }
                foreach (Collider2D other in colliders)
                {
                    if (other.isTrigger || other.attachedRigidbody == body || Gap(mine, other, 1 - axis) > -skin)
                    {
                        continue;
                    }
                    if (move > 0 && mine.Max(axis) <= other.Min(axis) + skin && mine.Max(axis) + move > other.Min(axis))
                    {
                        move = other.Min(axis) - mine.Max(axis);
                        blocked = true;
                    }
                    else if (move < 0 && mine.Min(axis) >= other.Max(axis) - skin && mine.Min(axis) + move < other.Max(axis))
                    {
                        move = other.Max(axis) - mine.Min(axis);
                        blocked = true;
                    }
                }
            }
            Vector3 position = body.transform.position;
            if (axis == 0)
            {
                position.x += move;
            }
            else
            {
                position.y += move;
            }
            body.transform.position = position;
            if (blocked && axis == 0)
            {
                body.velocity.x = 0;
            }
            else if (blocked)
            {
                body.velocity.y = 0;
            }
        }

        /// <summary>Messages reach only the scripts of active objects.</summary>
        private static void Send(Collider2D receiver, string message, object argument)
        {
            if (receiver.destroyed || !receiver.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in receiver.gameObject.components.ToArray())
            {
                Engine.Send(component, message, argument);
            }
        }
    }
}
