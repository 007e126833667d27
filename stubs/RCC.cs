// Stand-in for the RCC vehicle package: the four classes that LevelManager drives, with the members
// that it sets. They hold those values; the driving, the camera's following and the touch controls
// belong to the package and the engine, and are not rebuilt here.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
    public float distance;
    public float height;
}

/// <summary>
/// Settings shared by every RCC vehicle. The controller type starts at Keyboard, so that a switch to
/// Mobile shows.
/// </summary>
public class RCC_Settings
{
    public static RCC_Settings instance = new RCC_Settings();

    public enum ControllerType { Keyboard, Mobile }

    public ControllerType controllerType = ControllerType.Keyboard;
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
}

public class RCC_UIController : MonoBehaviour
{
}
