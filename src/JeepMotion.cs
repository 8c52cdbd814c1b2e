/*
 * Moves a pushback jeep with its aircraft: connectVehicle returns it to its start pose in state
 * connected, where it follows the aircraft nose each frame, and sendVehicleAway drives it forward
 * and sets it back to parked after 16 s. targetJeepWheelSpeed tells SpinJeepWheels how fast and
 * which way to turn the wheels.
 */
using UnityEngine;

public class JeepMotion : MonoBehaviour {

	public string state = "parked";
	public Aircraft aircraft;
	public float targetJeepWheelSpeed = 0;
	public bool pushback;

	private Vector3 startPos;
	private Vector3 startRot;

	// Use this for initialization
	void Start () 
	{
		startPos = transform.position;
		startRot = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update ()
	{
		pushback = aircraft.pushback;

		// For these aircraft types the jeep never moves, whatever its state.
		if(aircraft.aircraftType == AircraftType.DH8 || aircraft.aircraftType == AircraftType.DH8C || aircraft.aircraftType == AircraftType.C172F
			|| aircraft.aircraftType == AircraftType.CL215F || aircraft.aircraftType == AircraftType.DHC2F || aircraft.aircraftType == AircraftType.DHC3F
			|| aircraft.aircraftType == AircraftType.DHC6F || aircraft.aircraftType == AircraftType.GLF4 || aircraft.aircraftType == AircraftType.SW4
			|| aircraft.aircraftType == AircraftType.BER2 || aircraft.aircraftType == AircraftType.CL215L || aircraft.aircraftType == AircraftType.DC10 
			|| aircraft.aircraftType == AircraftType.DC6)
			return;

		if(state == "connected")
		{
			float Offsety = aircraft.main.fieldElevation - 2.8f; //2.8 is the lift up cube's height = jeep and stairs being placed on it
			// Heading 0 points along +z and 90 along +x: at heading 90 the cosine of 0 gives x =
			// noseWheelOffset.z + 8 and z = 0.
			float Offsetx = Mathf.Cos((-90 + aircraft.heading ) * Mathf.Deg2Rad) * (aircraft.noseWheelOffset.z + 8); //at 2m, it collides with aircraft
			float Offsetz = -Mathf.Sin((-90 + aircraft.heading ) * Mathf.Deg2Rad) * (aircraft.noseWheelOffset.z + 8);
			gameObject.transform.position = aircraft.transform.position + new Vector3(Offsetx,0,Offsetz);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, Offsety, gameObject.transform.position.z);
			gameObject.transform.rotation = aircraft.transform.rotation;
		}

		if(state == "departing")
		{
			transform.Translate(Vector3.forward * Time.deltaTime * 14);
		}
	}

	public void connectVehicle()
	{
		transform.position = startPos; transform.eulerAngles = startRot;
		// Cancelling the pending hide keeps a jeep reconnected within 16 s of leaving from being
		// set back to parked.
		CancelInvoke("hideVehicle");
		state = "connected";
		targetJeepWheelSpeed = -300;
	}

	public void sendVehicleAway()
	{
		state = "departing";
		Invoke("hideVehicle", 16); 
		targetJeepWheelSpeed = 300;
	}

	public void hideVehicle()
	{
		state = "parked";
		targetJeepWheelSpeed = 0;
	}
}
