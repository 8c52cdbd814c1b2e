/*
 * Tilts the object about its local x axis toward neutralAngle when open and gateAngle when closed,
 * easing a share of the remaining angle on a repeating 0.03 s timer; ChangeDoorState flips which
 * target applies.
 */
using UnityEngine;

public class GateHeightScript : MonoBehaviour {


	[System.NonSerialized]
	public float neutralAngle; 
	[System.NonSerialized]
	public float gateAngle; 
	[System.NonSerialized]
	public float smooth = 0.5f;
	public bool open;


	// Use this for initialization
	void Start ()
	{
		InvokeRepeating("UpdateTest", 0.03f, 0.03f);
	}

	public void ChangeDoorState()
	{
		open = !open;
	}

	void UpdateTest()
	{
		if (open)
		{
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(neutralAngle,0,0), smooth * Time.deltaTime);

		}
		else
		{
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(gateAngle,0,0), smooth * Time.deltaTime);
		}
	}


}
