// Stand-in for the Unity engine: sphere colliders, whose contacts the player loop reports, and a
// rigidbody that only turns.
using System;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal virtual float reach => 0;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        /// <summary>The radius grows with the object's largest scale.</summary>
        internal override float reach
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z)));
            }
        }
    }

    public class Collision
    {
        public Transform transform;
    }

    public enum ForceMode
    {
        Acceleration = 5
    }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;

        /// <summary>With ForceMode.Acceleration the torque, turned to world space, is added to the angular
        /// velocity per second, whatever the body's mass.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += transform.rotation * torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }

        internal void Turn(float deltaTime)
        {
            float speed = angularVelocity.magnitude;
            if (speed > 0)
                transform.rotation = Quaternion.AngleAxis(speed * deltaTime * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }
}
