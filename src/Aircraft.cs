using UnityEngine;

/// <summary>
/// One aircraft at the airport: what gate assignment and the push-back jeep read and write. The scene sets
/// its fields.
/// </summary>
public class Aircraft : MonoBehaviour
{
	public int arrayPos;
	public int apron;
	// 0 while waiting for a gate
	public int gate;
	public float speed;
	public float speedAssigned;
	public float taxiSpeed;

	public AircraftType aircraftType;
	// degrees, as the aircraft's Y rotation
	public float heading;
	public Vector3 noseWheelOffset;
	public bool pushback;

	public AircraftPath aircraftPath;
	public Main main;
}
