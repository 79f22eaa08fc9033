// Stand-in for the car physics package. No physics is simulated: the host sets a car's speed,
// drifting and wheel contact and moves it; these classes keep the settings the game gives them.
using UnityEngine;

public class RCC_WheelCollider : MonoBehaviour
{
    public WheelCollider wheelCollider;
    public float camber;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    /// <summary>
    /// km/h.
    /// </summary>
    public float speed;
    public bool driftingNow;
    public bool canControl = true;
    public bool repairNow;

    public RCC_WheelCollider FrontLeftWheelCollider;
    public RCC_WheelCollider FrontRightWheelCollider;
    public RCC_WheelCollider RearLeftWheelCollider;
    public RCC_WheelCollider RearRightWheelCollider;
}

public class RCC_Settings
{
    public enum BehaviorType
    {
        Drift,
        Custom
    }

    static RCC_Settings instance;

    public static RCC_Settings Instance
    {
        get { return instance ?? (instance = new RCC_Settings()); }
    }

    public BehaviorType behaviorType;
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode
    {
        TPS,
        FPS,
        WHEEL,
        FIXED,
        CINEMATIC,
        TOP
    }

    public float TPSDistance = 2f;
    public CameraMode cameraMode;
    public GameObject playerCar;

    public void SetPlayerCar(GameObject player)
    {
        playerCar = player;
    }

    /// <summary>
    /// Steps to the next camera mode, from the last back to the first.
    /// </summary>
    public void ChangeCamera()
    {
        cameraMode = (CameraMode)(((int)cameraMode + 1) % System.Enum.GetValues(typeof(CameraMode)).Length);
    }
}

public static class RCC_Customization
{
    public static void SetFrontCambers(RCC_CarControllerV3 car, float camberAngle)
    {
        car.FrontLeftWheelCollider.camber = camberAngle;
        car.FrontRightWheelCollider.camber = camberAngle;
    }

    public static void SetRearCambers(RCC_CarControllerV3 car, float camberAngle)
    {
        car.RearLeftWheelCollider.camber = camberAngle;
        car.RearRightWheelCollider.camber = camberAngle;
    }

    public static void SetFrontSuspensionsDistances(RCC_CarControllerV3 car, float distance)
    {
        car.FrontLeftWheelCollider.wheelCollider.suspensionDistance = distance;
        car.FrontRightWheelCollider.wheelCollider.suspensionDistance = distance;
    }

    public static void SetRearSuspensionsDistances(RCC_CarControllerV3 car, float distance)
    {
        car.RearLeftWheelCollider.wheelCollider.suspensionDistance = distance;
        car.RearRightWheelCollider.wheelCollider.suspensionDistance = distance;
    }
}
