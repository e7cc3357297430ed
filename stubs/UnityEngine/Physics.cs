// Stand-in for Unity's physics: rigid bodies moved by their velocity each fixed step, colliders,
// OverlapSphere, IgnoreCollision, joints as plain data, and contacts that the host reports.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        /// <summary>Share of the velocity lost per second, as the inspector's Drag.</summary>
        public float drag;
        public RigidbodyConstraints constraints;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        internal Vector3 force;

        /// <summary>Applied at the next fixed step, as the engine does.</summary>
        public void AddForce(Vector3 force)
        {
            this.force = this.force + force;
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            AddForce(force);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public struct JointSpring
    {
        public float spring, damper, targetPosition;
    }

    public struct JointLimits
    {
        public float min, max, bounciness, bounceMinVelocity;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor, axis;
        public bool enablePreprocessing = true;
    }

    public class HingeJoint : Joint
    {
        public bool useLimits, useSpring;
        public JointLimits limits;
        public JointSpring spring;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Engine.Objects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>())
                .Where(c => c.enabled && (c.transform.position - position).magnitude <= radius).ToArray();
        }

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        /// <summary>One fixed step: forces change velocities, each body moves by its velocity and loses its drag's share.</summary>
        internal static void Integrate()
        {
            foreach (Rigidbody body in Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                body.velocity = body.velocity + body.force * (Time.fixedDeltaTime / body.mass);
                body.force = Vector3.zero;
                body.position = body.position + body.velocity * Time.fixedDeltaTime;
                body.velocity = body.velocity * System.Math.Max(0f, 1f - body.drag * Time.fixedDeltaTime);
            }
        }

        /// <summary>
        /// A contact as the engine reports it: OnCollisionEnter to both objects, unless the pair is
        /// ignored, a collider is off or a trigger, or an object is inactive. Returns whether it was delivered.
        /// </summary>
        public static bool Contact(Collider a, Collider b, Vector3 point)
        {
            if (!a || !b || !a.enabled || !b.enabled || a.isTrigger || b.isTrigger || ignored.Contains((a, b))
                || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
                return false;
            var contacts = new[] { new ContactPoint { point = point } };
            a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject, contacts = contacts });
            b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject, contacts = contacts });
            return true;
        }
    }
}
