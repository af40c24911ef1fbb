// Stand-in for Unity's 2D physics, plain: bodies fall under gravity and take the forces added to
// them; a fixed joint holds its connected body; boxes and circles report trigger enter and exit,
// and a solid contact pushes the moving body out along the shallower axis and stops it there. No
// rotation, friction or bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool simulated = true;
        internal Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Vector2 relativeVelocity { get; internal set; }
    }

    public abstract class Collider2D : Behaviour
    {
        static int ids;
        internal readonly int id = ++ids;
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D body => GetComponent<Rigidbody2D>();
        internal Vector2 center => transform.position + Vector3.Scale(offset, transform.lossyScale);
        internal abstract Vector2 half { get; }

        public Bounds bounds => new Bounds(center, half * 2);

        /// <summary>True while the two overlap or rest against each other.</summary>
        public bool IsTouching(Collider2D other) => Physics2D.Live(this) && Physics2D.Live(other) && Physics2D.Overlap(this, other, 0.01f);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 half => new Vector2(size.x * Mathf.Abs(transform.lossyScale.x), size.y * Mathf.Abs(transform.lossyScale.y)) * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius => radius * Math.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
        internal override Vector2 half => new Vector2(worldRadius, worldRadius);
    }

    public class Joint2D : Behaviour { }

    public class HingeJoint2D : Joint2D { }

    public class FixedJoint2D : Joint2D
    {
        Rigidbody2D _connectedBody;
        internal Vector3 heldOffset;

        /// <summary>The body keeps the offset it has to this joint when it is connected.</summary>
        public Rigidbody2D connectedBody
        {
            get => _connectedBody;
            set
            {
                _connectedBody = value;
                if (value != null) heldOffset = value.transform.position - transform.position;
            }
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear()
        {
            triggers.Clear();
            contacts.Clear();
        }

        internal static bool Live(Collider2D c)
        {
            if (!c || !c.enabled || !c.gameObject.activeInHierarchy || c.gameObject.IsPrefab) return false;
            var body = c.body;
            return body == null || body.simulated;
        }

        internal static void Step(float dt)
        {
            var joints = Object.FindObjectsOfType<FixedJoint2D>().Where(j => j.enabled && j.connectedBody != null).ToList();
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => b.simulated).ToList())
            {
                var joint = joints.FirstOrDefault(j => j.connectedBody == body);
                if (joint != null)
                {
                    body.transform.position = joint.transform.position + joint.heldOffset;
                    body.velocity = Vector2.zero;
                }
                else
                {
                    body.velocity += (gravity * body.gravityScale + body.force / body.mass) * dt;
                    body.transform.position += (Vector3)(body.velocity * dt);
                }
                body.force = Vector2.zero;
            }

            var colliders = Object.FindObjectsOfType<Collider2D>().Where(Live).ToList();
            var nowTriggers = new HashSet<(Collider2D, Collider2D)>();
            var nowContacts = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders.Where(c => c.body != null))
            {
                foreach (var b in colliders)
                {
                    if (a == b || a.body == b.body || (b.body != null && b.id < a.id)) continue;
                    var pair = (a, b);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!Overlap(a, b, 0)) continue;
                        nowTriggers.Add(pair);
                        if (!triggers.Contains(pair)) SendBoth("OnTriggerEnter2D", a, b);
                    }
                    else if (Overlap(a, b, 0.01f))
                    {
                        var relative = a.body.velocity - (b.body != null ? b.body.velocity : Vector2.zero);
                        PushOut(a, b);
                        nowContacts.Add(pair);
                        if (!contacts.Contains(pair))
                        {
                            Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, relativeVelocity = relative });
                            Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, relativeVelocity = relative * -1 });
                        }
                    }
                }
            }
            foreach (var pair in triggers)
            {
                if (!nowTriggers.Contains(pair) && Live(pair.Item1) && Live(pair.Item2)) SendBoth("OnTriggerExit2D", pair.Item1, pair.Item2);
            }
            triggers = nowTriggers;
            contacts = nowContacts;
        }

        static void SendBoth(string message, Collider2D a, Collider2D b)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        static void Send(GameObject go, string message, object arg)
        {
            foreach (var mb in go.GetComponents<MonoBehaviour>())
            {
                if (mb.enabledState) mb.Send(message, arg);
            }
        }

        internal static bool Overlap(Collider2D a, Collider2D b, float tolerance)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                return (ca.center - cb.center).magnitude < ca.worldRadius + cb.worldRadius + tolerance;
            }
            if (a is CircleCollider2D circle || b is CircleCollider2D)
            {
                circle = a as CircleCollider2D ?? (CircleCollider2D)b;
                var box = circle == a ? b : a;
                Vector2 c = circle.center, bc = box.center, h = box.half;
                var closest = new Vector2(Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y));
                return (c - closest).magnitude < circle.worldRadius + tolerance;
            }
            Vector2 d = a.center - b.center;
            return Mathf.Abs(d.x) < a.half.x + b.half.x + tolerance && Mathf.Abs(d.y) < a.half.y + b.half.y + tolerance;
        }

        static void PushOut(Collider2D a, Collider2D b)
        {
            Vector2 d = a.center - b.center;
            float overlapX = a.half.x + b.half.x - Mathf.Abs(d.x);
            float overlapY = a.half.y + b.half.y - Mathf.Abs(d.y);
            var body = a.body;
            if (overlapX < overlapY)
            {
                float dir = d.x < 0 ? -1 : 1;
                if (overlapX > 0) body.transform.position += new Vector3(dir * overlapX, 0);
                if (body.velocity.x * dir < 0) body.velocity.x = 0;
            }
            else
            {
                float dir = d.y < 0 ? -1 : 1;
                if (overlapY > 0) body.transform.position += new Vector3(0, dir * overlapY);
                if (body.velocity.y * dir < 0) body.velocity.y = 0;
            }
        }
    }
}
