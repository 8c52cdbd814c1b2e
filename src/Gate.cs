/*
 * Plain record of one gate: its number and whether an aircraft holds it.
 */
using UnityEngine;

public class Gate
{
	public int gateNumber;
	public bool taken;

	public Gate (bool taken, int gateNumber)
	{
		this.gateNumber = gateNumber;
		this.taken = taken;
	}
}
