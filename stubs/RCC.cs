// Stand-in for the car controller asset: it holds the driving input that the host sets and the
// control settings; the asset's physics is not rebuilt.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public float brakeInput;
	public float speed;
}

public class RCC_Settings
{
	static RCC_Settings instance;

	public static RCC_Settings Instance
	{
		get { return instance ??= new RCC_Settings(); }
	}

	public float gyroSensitivity = 1;
	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}
