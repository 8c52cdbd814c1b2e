using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The waypoints an aircraft taxis along.
/// </summary>
public class AircraftPath : MonoBehaviour
{
	public List<Vector3> path = new List<Vector3>();

	/// <summary>
	/// Adds the waypoints that lead to the aircraft's gate: the children of that gate in the scene's Gates, in order.
	/// </summary>
	public void addGateWaypoints()
	{
		Transform gate = GameObject.Find("Gates/gate" + GetComponent<Aircraft>().gate).transform;
		for (int i = 0; i < gate.childCount; i++)
			path.Add(gate.GetChild(i).position);
	}
}
