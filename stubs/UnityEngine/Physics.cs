// Stand-in for the game engine's physics, run in the fixed step: boxes that fall, push and meet;
// no rotation, friction or bounce.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            foreach (Rigidbody body in Host.All<Rigidbody>())
            {
                if (body.isKinematic) continue;
                if (body.useGravity) body.velocity = body.velocity + gravity * Time.deltaTime;
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            Collider[] colliders = Host.All<Collider>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++) Meet(colliders[i], colliders[j]);
        }

        static void Meet(Collider a, Collider b)
        {
            Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
            if (!a.gameObject.live || !b.gameObject.live || !Moves(ra) && !Moves(rb)) return;
            Vector3 overlap = new Vector3();
            for (int k = 0; k < 3; k++)
                overlap[k] = (a.size[k] + b.size[k]) / 2 - Math.Abs(a.transform.position[k] - b.transform.position[k]);
            float least = Math.Min(overlap.x, Math.Min(overlap.y, overlap.z));
            if (least < 0)
            {
                contacts.Remove((a, b));
                return;
            }
            bool trigger = a.isTrigger || b.isTrigger;
            // Only a body meeting a collider without a Rigidbody is pushed out. Two bodies may
            // overlap here, unlike in Unity, which separates them too.
            if (!trigger && least > 0 && ra == null) SetBack(b, a, overlap, least);
            if (!trigger && least > 0 && rb == null) SetBack(a, b, overlap, least);
            if (!contacts.Add((a, b))) return;
            if (trigger)
            {
                Host.Send(a.gameObject, "OnTriggerEnter", b);
                Host.Send(b.gameObject, "OnTriggerEnter", a);
                return;
            }
            if (ra != null && rb != null)
            {
                // Where two bodies meet, the slower takes the faster's velocity and mass plays no
                // part. Unity shares momentum between them by mass.
                if (Speed(ra) < Speed(rb)) ra.velocity = rb.velocity;
                else rb.velocity = ra.velocity;
            }
            Host.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
            Host.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
        }

        static bool Moves(Rigidbody body) => body != null && !body.isKinematic;

        static float Speed(Rigidbody body) => body.velocity.x * body.velocity.x + body.velocity.y * body.velocity.y + body.velocity.z * body.velocity.z;

        /// <summary>Sets the body back to touching the solid along the axis of least overlap, and stops it on that axis.</summary>
        static void SetBack(Collider body, Collider solid, Vector3 overlap, float least)
        {
            int axis = overlap.x == least ? 0 : overlap.y == least ? 1 : 2;
            Vector3 position = body.transform.position, velocity = body.GetComponent<Rigidbody>().velocity;
            float side = position[axis] < solid.transform.position[axis] ? -1 : 1;
            position[axis] = solid.transform.position[axis] + side * (body.size[axis] + solid.size[axis]) / 2;
            velocity[axis] = 0;
            body.transform.position = position;
            body.GetComponent<Rigidbody>().velocity = velocity;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public bool useGravity = true, isKinematic;

        /// <summary>A force over one fixed step.</summary>
        public void AddForce(Vector3 force) => velocity = velocity + force / mass * Time.deltaTime;
    }

    /// <summary>A box of size, centred on the position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }
}
