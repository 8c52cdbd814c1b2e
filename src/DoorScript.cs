/*
 * Swings the door about its local y axis toward one of two fixed angles picked by the open flag,
 * and each frame pins the shadow and the two wheels when all three are set: the shadow at height
 * 3.95 keeping only its turn about the vertical axis, the wheels unrotated at height 4.32.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {

	[System.NonSerialized]
	public float doorOpenAngle = -0.014f;
	[System.NonSerialized]
	public float doorCloseAngle = -40.014f;
	[System.NonSerialized]
	public float smooth = 0.5f;
	public bool open;
	public Transform wheel1;
	public Transform wheel2;
	private Vector3 temp;
	private Quaternion tempQuat;
	public Transform shadow;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void ChangeDoorState()
	{
		open = !open;
	}



	// Update is called once per frame
	void Update () 
	{
		if (open)
			{
				// Slerp by smooth times frame time moves a fixed share of the remaining angle per
				// frame, e.g. 0.5 × 0.02 s = 1%, so the door slows as it nears its target.
				transform.localRotation = Quaternion.Slerp (transform.localRotation, Quaternion.Euler (0, doorOpenAngle, 0), smooth * Time.deltaTime);

			}
		else
			{
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(0,doorCloseAngle,0), smooth * Time.deltaTime);
			}


		if (wheel1 != null && wheel2 != null && shadow != null)
		{
			tempQuat = shadow.rotation;
			tempQuat.x = 0; tempQuat.z = 0;
			shadow.rotation = tempQuat;

			temp = shadow.position;
			temp.y = 3.95f;
			shadow.position = temp;


			tempQuat = wheel1.localRotation;
			tempQuat.x = 0; tempQuat.y = 0; tempQuat.z = 0;
			wheel1.localRotation = tempQuat;

			tempQuat = wheel2.localRotation;
			tempQuat.x = 0; tempQuat.y = 0; tempQuat.z = 0;
			wheel2.localRotation = tempQuat;

			temp = wheel1.position;
			temp.y = 4.32f;
			wheel1.position = temp;

			temp = wheel2.position;
			temp.y = 4.32f;
			wheel2.position = temp;
		}

	}
}
