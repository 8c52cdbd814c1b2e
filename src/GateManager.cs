/*
 * Hands out gates to arriving aircraft and takes them back, using twelve shared static Gate
 * objects that initialize must create before any other call. At Seattle all twelve gates form one
 * pool; elsewhere gates 1 to 5 serve apron 1 and gates 6 to 12 serve apron 2. An aircraft that
 * finds its pool full is stopped, given gate 0 and queued, and when makeGateAvailable frees a gate
 * it offers one to the head of that apron's queue. A gate is picked at random among the free ones,
 * and the aircraft's path then gets its gate waypoints.
 */
using UnityEngine;
using System.Collections.Generic;

public class GateManager : MonoBehaviour 
{
	/// <summary>
	/// Scratch lists filled with the free gates during one call and cleared right after the pick,
	/// so they are empty between calls.
	/// </summary>
	public static List<Gate> availableGateListApron1 = new List<Gate>();
	public static List<Gate> availableGateListApron2 = new List<Gate>();
	/// <summary>
	/// Gates 1 to 12, created by initialize; until then they are null and every method here would
	/// throw on them.
	/// </summary>
	public static Gate gate1, gate2, gate3, gate4, gate5, gate6, gate7, gate8, gate9, gate10, gate11, gate12;


	/// <summary>
	/// Marks every gate free and no aircraft waiting; calling it again replaces the Gate objects and drops any taken
	/// flags.
	/// </summary>
	public static void initialize()
	{
		gate1 = new Gate(false,1); gate2 = new Gate(false,2); gate3 = new Gate(false,3); gate4 = new Gate(false,4);
		gate5 = new Gate(false,5); gate6 = new Gate(false,6); gate7 = new Gate(false,7); gate8 = new Gate(false,8);
		gate9 = new Gate(false,9); gate10 = new Gate(false,10); gate11 = new Gate(false,11); gate12 = new Gate(false,12);
		waitingAircraftApron1.Clear(); waitingAircraftApron2.Clear();
	}

	/// <summary>
	/// The aircraft waiting on each apron, in the order they found all its gates taken; a freed gate goes to the
	/// first.
	/// </summary>
	public static List<GameObject> waitingAircraftApron1 = new List<GameObject>();
	public static List<GameObject> waitingAircraftApron2 = new List<GameObject>();

	/// <summary>
	/// Sets aircraft.gate to a random free gate in the aircraft's pool and marks that gate taken,
	/// or stops the aircraft and queues it when the pool is full; callers read the outcome back
	/// from aircraft.gate.
	/// </summary>
	public static void assignAvailableGate(GameObject ac)
	{
		Debug.Log("assignAvailableGate()");
		Aircraft aircraft = ac.GetComponent<Aircraft>();
		if (GameManager.airport == Airport.Seattle) //old airport having 12 gates
		{
			if(gate1.taken && gate2.taken && gate3.taken && gate4.taken && gate5.taken && gate6.taken && gate7.taken && gate8.taken && gate9.taken 
				&& gate10.taken && gate11.taken && gate12.taken)
			{
				aircraft.speed = aircraft.speedAssigned = 0;  //stop and wait
				waitingAircraftApron1.Add(ac);
				// Gate 0 means no gate; makeGateAvailable matches no case for it, so releasing it
				// frees nothing.
				aircraft.gate = 0;
			}
			else
			{
				if(!gate1.taken) availableGateListApron1.Add(gate1);
				if(!gate2.taken) availableGateListApron1.Add(gate2);
				if(!gate3.taken) availableGateListApron1.Add(gate3);
				if(!gate4.taken) availableGateListApron1.Add(gate4);
				if(!gate5.taken) availableGateListApron1.Add(gate5);
				if(!gate6.taken) availableGateListApron1.Add(gate6);
				if(!gate7.taken) availableGateListApron1.Add(gate7);
				if(!gate8.taken) availableGateListApron1.Add(gate8);
				if(!gate9.taken) availableGateListApron1.Add(gate9);
				if(!gate10.taken) availableGateListApron1.Add(gate10);
				if(!gate11.taken) availableGateListApron1.Add(gate11);
				if(!gate12.taken) availableGateListApron1.Add(gate12);
				// Random.Range with int bounds excludes the upper bound: with gates 3 and 9 free
				// the list is [gate3, gate9] and the index is 0 or 1, never 2.
				int randomNumber = Random.Range(0, availableGateListApron1.Count);

				int gateNum = availableGateListApron1[randomNumber].gateNumber;
				availableGateListApron1[randomNumber].taken = true;
				availableGateListApron1.Clear();
				aircraft.gate = gateNum;
				aircraft.aircraftPath.addGateWaypoints();
			}

		}
		else if(aircraft.apron == 1)
		{
			Debug.Log("apron 1");
			if(gate1.taken && gate2.taken && gate3.taken && gate4.taken && gate5.taken )
			{
				Debug.Log("all apron 1 gates taken " + aircraft.aircraftPath.path);

				aircraft.speed = aircraft.speedAssigned = 0;  //stop and wait
				waitingAircraftApron1.Add(ac);
				aircraft.gate = 0;
			}
			else
			{
				if(!gate1.taken) availableGateListApron1.Add(gate1);
				if(!gate2.taken) availableGateListApron1.Add(gate2);
				if(!gate3.taken) availableGateListApron1.Add(gate3);
				if(!gate4.taken) availableGateListApron1.Add(gate4);
				if(!gate5.taken) availableGateListApron1.Add(gate5);

				int randomNumber = Random.Range(0, availableGateListApron1.Count);

				int gateNum = availableGateListApron1[randomNumber].gateNumber;
				Debug.Log ("numAvailableGates " + availableGateListApron1.Count.ToString() + " random " + gateNum.ToString());
				availableGateListApron1[randomNumber].taken = true;
				availableGateListApron1.Clear();
				aircraft.gate = gateNum;
				Debug.Log ("plane " + aircraft.arrayPos.ToString() + " is given gate " + gateNum.ToString());
				aircraft.aircraftPath.addGateWaypoints();
			}

		}
		else
		{
			Debug.Log("apron 2");
			if(gate6.taken && gate7.taken && gate8.taken && gate9.taken && gate10.taken && gate11.taken && gate12.taken)
			{
				Debug.Log("all apron 2 gates taken ");
				aircraft.speed = aircraft.speedAssigned = 0;  //stop and wait
				waitingAircraftApron2.Add(ac);
				aircraft.gate = 0;
			}
			else
			{
				if(!gate6.taken) availableGateListApron2.Add(gate6);
				if(!gate7.taken) availableGateListApron2.Add(gate7);
				if(!gate8.taken) availableGateListApron2.Add(gate8);
				if(!gate9.taken) availableGateListApron2.Add(gate9);
				if(!gate10.taken) availableGateListApron2.Add(gate10);
				if(!gate11.taken) availableGateListApron2.Add(gate11);
				if(!gate12.taken) availableGateListApron2.Add(gate12);
				
				int randomNumber = Random.Range(0, availableGateListApron2.Count);

				print ("availableGateListApron2.Count = " + availableGateListApron2.Count.ToString() + "; randomNumber is " + randomNumber.ToString());
				int gateNum = availableGateListApron2[randomNumber].gateNumber;
				Debug.Log("numAvailableGates " + availableGateListApron2.Count.ToString() + " random " + gateNum.ToString());
				availableGateListApron2[randomNumber].taken = true;
				availableGateListApron2.Clear();
				aircraft.gate = gateNum;
				Debug.Log("plane is given gate " + gateNum.ToString());
				aircraft.aircraftPath.addGateWaypoints();
			}
		}

		// Logs the taken flag of all twelve gates after each assignment or queueing.
		Debug.Log("Gates Taken:  1-" + gate1.taken + "   2-" + gate2.taken + "    3-" + gate3.taken + "    4-" + gate4.taken + "    5-" + gate5.taken + 
			"    6-" + gate6.taken + "    7-" + gate7.taken + "    8-" + gate8.taken + "    9-" + gate9.taken + "    10-" + gate10.taken
			+ "    11-" + gate11.taken + "    12-" + gate12.taken);


	}

	/// <summary>
	/// Clears the taken flag for the aircraft's gate number; values outside 1 to 12, such as the 0
	/// given to queued aircraft, free nothing. It then offers a gate to the first aircraft waiting
	/// on this aircraft's apron.
	/// </summary>
	public static void makeGateAvailable (GameObject ac)
	{
		Aircraft aircraft = ac.GetComponent<Aircraft>();

		Debug.Log("makeGateAvailable() : gate " + aircraft.gate.ToString());

		switch (aircraft.gate)
		{
			case 1:
				gate1.taken= false;
				break;
			case 2:
				gate2.taken = false;
				break;
			case 3:
				gate3.taken = false;
				break;
			case 4:
				gate4.taken = false;
				break;
			case 5:
				gate5.taken = false;
				break;
			case 6:
				gate6.taken = false;
				break;
			case 7:
				gate7.taken = false;
				break;
			case 8:
				gate8.taken = false;
				break;
			case 9:
				gate9.taken = false;
				break;
			case 10:
				gate10.taken = false;
				break;
			case 11:
				gate11.taken = false;
				break;
			case 12:
				gate12.taken = false;
				break;
		}
		Debug.Log("Line120 Gates Taken:   1-" + gate1.taken + "   2-" + gate2.taken + "   3-" + gate3.taken + "   4-" + gate4.taken + "   5-" + gate5.taken + 
			"   6-" + gate6.taken + "   7-" + gate7.taken + "    8-" + gate8.taken + "    9-" + gate9.taken + "   10-" + gate10.taken
			+ "    11-" + gate11.taken + "    12-" + gate12.taken);

		// Only the queue of the leaving aircraft's apron is served, one waiting aircraft per call.
		if (aircraft.apron == 1 && waitingAircraftApron1.Count > 0)
		{
			Debug.Log ("waitingAircraftApron1 " + waitingAircraftApron1[0]);
			// From here the local refers to the waiting aircraft, so the apron test in the next if
			// reads the waiting aircraft's apron.
			aircraft = waitingAircraftApron1[0].GetComponent<Aircraft>();
			// This runs before the plane leaves the head of the queue, so if no gate is free the
			// plane queues again at the back.
			GateManager.assignAvailableGate(waitingAircraftApron1[0]);
			waitingAircraftApron1.RemoveAt(0);
			// speedAssigned is set to taxiSpeed after the assignment call, replacing the zero set
			// when the aircraft was queued.
			aircraft.speedAssigned = aircraft.taxiSpeed;
			Debug.Log("Line127 waiting aircraft apron 1 dealt with, given gate " + aircraft.gate.ToString());
		}
		if (aircraft.apron ==2 && waitingAircraftApron2.Count > 0)
		{
			aircraft = waitingAircraftApron2[0].GetComponent<Aircraft>();
			// Apron 2 queue follows the same order, assigning before removing the head.
			GateManager.assignAvailableGate(waitingAircraftApron2[0]);
			waitingAircraftApron2.RemoveAt(0);
			aircraft.speedAssigned = aircraft.taxiSpeed;
			Debug.Log("Line135 waiting aircraft apron 2 dealt with, given gate " + aircraft.gate.ToString());
		}
	}
}
