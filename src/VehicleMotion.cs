/*
 * Drives a service vehicle, tanker or cargo truck, out and back on a 0.03 s timer: moveOut resets
 * it to its start pose, turns it around and drives forward for travelTime seconds, and moveBack
 * turns it again from where it stopped and drives for the same time.
 */
using UnityEngine;

public class VehicleMotion : MonoBehaviour {

	public string vehicleType = "tanker";
	GameObject wheel1, wheel2, wheel3, wheel4;
	float vehicleSpeed = 14;
	float wheelSpeed = 300;
	float travelTime = 10;

	bool moving;

	Vector3 startPos;
	Vector3 startRot;
	// Use this for initialization
	void Start () 
	{
		startPos = transform.position;
		startRot = transform.eulerAngles;
		
		InvokeRepeating("UpdateTest", 0.03f, 0.03f);
		
		// Wheels are found by child name; only tankers look up wheel3 and wheel4, so other types
		// leave them null and the update skips them.
		wheel1 = (TransformDeepChildExtension.FindDeepChild(transform, "wheel1")).gameObject;
		wheel2 = (TransformDeepChildExtension.FindDeepChild(transform, "wheel2")).gameObject;
		if(vehicleType == "tanker")
			wheel3 = (TransformDeepChildExtension.FindDeepChild(transform, "wheel3")).gameObject;
		if(vehicleType == "tanker")
			wheel4 = (TransformDeepChildExtension.FindDeepChild(transform, "wheel4")).gameObject;

		if(vehicleType == "cargoTruck") travelTime = 10;
		// At 14 units a second a tanker travels about 7 × 14 = 98 units each way, and a cargo
		// truck about 140.
		if(vehicleType == "tanker") travelTime = 7;


	}
	
	public void moveOut()
	{
		transform.position = startPos; transform.eulerAngles = startRot;
		transform.Rotate(new Vector3(0,180,0));
		moving = true; Invoke("stopVehicle", travelTime); 
	}

	public void moveBack()
	{
		transform.Rotate(new Vector3(0,180,0));
		moving = true; Invoke("stopVehicle", travelTime); 
	}

	public void stopVehicle()
	{
		moving = false; 
	}

	void UpdateTest ()
	{			
		if (moving)
		{
			// A tick stands for the 0.03 s interval, or for the whole frame when frames are longer, since a
			// repeating Invoke runs at most once a frame.
			float tickTime = Mathf.Max(Time.deltaTime, 0.03f);
			transform.Translate(Vector3.forward * tickTime * vehicleSpeed );

			wheel1.transform.Rotate(wheelSpeed * tickTime,0,0);
			wheel2.transform.Rotate(wheelSpeed * tickTime,0,0);
			if(wheel3 != null)
				wheel3.transform.Rotate(wheelSpeed * tickTime,0,0);
			if(wheel4 != null)
				wheel4.transform.Rotate(wheelSpeed * tickTime,0,0);
			
		}

	}
}
