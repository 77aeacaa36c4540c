/*
 * Spins a rigidbody about its local x axis with the arrow keys and feeds its spin rate to a
 * renderer's material as a clamped motion amount.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour {
    static class Uniforms {
      internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
    
    void Start() {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100.0f;
    }

    void Update() {
        if (Input.GetKey(KeyCode.UpArrow)) {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0.0f, 0.0f), ForceMode.Acceleration);
        } else if (Input.GetKey(KeyCode.DownArrow)) {
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0.0f, 0.0f), ForceMode.Acceleration);
        }

        // Angular velocity in radians per second over 100; the clamp saturates at 25 rad/s, e.g.
        // -10 gives 0.1.
        float motionAmount = -m_Rigidbody.angularVelocity.x / 100.0f;

        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
    }

    public float acceleration;
    public Renderer motionVectorRenderer;
    Rigidbody m_Rigidbody;
}
