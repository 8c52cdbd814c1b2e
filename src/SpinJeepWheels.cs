using UnityEngine;

/// <summary>
/// Spins the six jeep wheels while pushing back or departing.
/// </summary>
public class SpinJeepWheels : MonoBehaviour {

	public GameObject frontLeftWheel, frontRightWheel, midLeftWheel, midRightWheel, rearLeftWheel, rearRightWheel;
	public JeepMotion jeepMotion;

	// Use this for initialization
	void Start () 
	{
		// Runs on a 0.03 s timer rather than per frame.
		InvokeRepeating("UpdateTest", 0.03f, 0.03f);
	}

	void UpdateTest ()
	{			
		// Spin direction and rate follow targetJeepWheelSpeed: -300 while connected, 300 while
		// departing.
		if(jeepMotion.pushback || jeepMotion.state == "departing")
		{
			// A tick stands for the 0.03 s interval, or for the whole frame when frames are longer.
			float tickTime = Mathf.Max(Time.deltaTime, 0.03f);
			frontLeftWheel.transform.Rotate(jeepMotion.targetJeepWheelSpeed * tickTime, 0, 0);
			frontRightWheel.transform.Rotate(jeepMotion.targetJeepWheelSpeed * tickTime, 0, 0);
			midLeftWheel.transform.Rotate(jeepMotion.targetJeepWheelSpeed * tickTime, 0, 0);
			midRightWheel.transform.Rotate(jeepMotion.targetJeepWheelSpeed * tickTime, 0, 0);
			rearLeftWheel.transform.Rotate(jeepMotion.targetJeepWheelSpeed * tickTime, 0, 0);
			rearRightWheel.transform.Rotate(jeepMotion.targetJeepWheelSpeed * tickTime, 0, 0);
		}

	}
}
