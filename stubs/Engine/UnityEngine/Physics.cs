// Stand-in of the Unity engine: colliders, rigidbodies and the physics settings. They hold their values;
// nothing is simulated (a force changes the body's velocity, which moves nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// AddForce is the one place where a value is turned into another: it folds a force into the
    /// body's velocity by mode, while every other property and each ignored layer pair is kept just
    /// as it was set.
    /// </summary>
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5,
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
        FreezeAll = 126,
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        bool m_IsTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }
    }

    public sealed class BoxCollider : Collider
    {
        Vector3 m_Center = Vector3.zero;
        Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
    }

    public sealed class CapsuleCollider : Collider
    {
        Vector3 m_Center = Vector3.zero;
        float m_Radius = 0.5f;
        float m_Height = 2f;
        int m_Direction = 1;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public float height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// The axis of the capsule: 0 x, 1 y, 2 z.
        /// </summary>
        public int direction
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }
    }

    public sealed class Rigidbody : Component
    {
        bool m_UseGravity = true;
        RigidbodyConstraints m_Constraints = RigidbodyConstraints.None;
        float m_Mass = 1f;
        Vector3 m_Velocity = Vector3.zero;
        Vector3 m_AngularVelocity = Vector3.zero;

        public bool useGravity
        {
            get { return m_UseGravity; }
            set { m_UseGravity = value; }
        }

        public RigidbodyConstraints constraints
        {
            get { return m_Constraints; }
            set { m_Constraints = value; }
        }

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public Vector3 angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value; }
        }

        /// <summary>
        /// Unlike Unity, which gathers forces and applies them at the next physics step using the
        /// fixed time step and the frozen axes in constraints, this changes velocity at once using
        /// Time.deltaTime and ignores constraints; e.g. Force (0, 10, 0) on mass 2 with deltaTime
        /// 0.02 adds 0.1 to y at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    m_Velocity += force * (Time.deltaTime / m_Mass);
                    break;
                case ForceMode.Acceleration:
                    m_Velocity += force * Time.deltaTime;
                    break;
                case ForceMode.Impulse:
                    m_Velocity += force / m_Mass;
                    break;
                default:
                    m_Velocity += force;
                    break;
            }
        }
    }

    public static class Physics
    {
        static readonly HashSet<int> s_IgnoredLayerPairs = new HashSet<int>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int pair = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore)
            {
                s_IgnoredLayerPairs.Add(pair);
            }
            else
            {
                s_IgnoredLayerPairs.Remove(pair);
            }
        }
    }
}
