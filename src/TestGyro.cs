/*
 * Rotates this object to follow the device gyroscope. Each frame it turns the attitude into two
 * angles and writes them to the gameplay UI's debug text.
 */
using UnityEngine;

public class TestGyro : MonoBehaviour
{
    private Gyroscope gyro;
    private bool gyroEnabled;

    private void Start()
    {
        gyroEnabled = EnableGyro();
    }

    private bool EnableGyro()
    {
        // Without a gyroscope, gyro stays null and Update does nothing.
        if (SystemInfo.supportsGyroscope)
        {
            gyro = Input.gyro;
            gyro.enabled = true;
            return true;
        }

        return false;
    }
    private void Update()
    {
        if (gyro == null)
        {
            return;
        }
        float xAngle = GetAngleByDeviceAxis(Vector3.right);
        float yAngle = GetAngleByDeviceAxis(Vector3.up);
        transform.localEulerAngles = new Vector3(-xAngle, yAngle, 0);

        Singleton<UI_GameplayManager>.Instance.UpdateDebugText("xAngle: " + GetAngleByDeviceAxis(Vector3.right) + ", yAngle: " + GetAngleByDeviceAxis(Vector3.up));
    }

    float GetAngleByDeviceAxis(Vector3 axis)
    {
        Quaternion attitude = gyro.attitude;
        // Get a fromToRotation matrix, so we can rotate the given axis to our existing direction
        Quaternion fromToRotation = Quaternion.FromToRotation(axis, attitude * axis);

        // Inverse the rotation to determine difference
        Quaternion orientationQuaternion = Quaternion.Inverse(fromToRotation) * attitude;

        // Convert to euler angles
        Vector3 orientationEulerAngles = orientationQuaternion.eulerAngles;
        // Removing that swing leaves only the twist about the given axis, read from one Euler
        // component: z by default, or y for up.
        float orientationAngle = orientationEulerAngles.z;

        if (axis == Vector3.up)
        {
            orientationAngle = orientationEulerAngles.y;
        }
        if (axis == Vector3.right)
        {
            // For the right axis, when y lies between 90 and 270 the x reading becomes 180 - x.
            // For example, x 10 with y 180 gives 170.
            orientationAngle = orientationEulerAngles.y > 90 && orientationEulerAngles.y < 270 ? (180f - orientationEulerAngles.x) : orientationEulerAngles.x;
        }

        return orientationAngle;

    }
}
