using System.Linq;
using UnityEngine;
using Xunit;

public class AirportTests
{
	static Aircraft Plane(string name) { return World.Get<Aircraft>(name); }

	[Fact]
	public void EachApronGivesAFreeGateOfItsOwnAndThePathLeadsThere()
	{
		World.Fresh();
		World.Open("Boston");
		GateManager.assignAvailableGate(GameObject.Find("aircraft1"));
		GateManager.assignAvailableGate(GameObject.Find("aircraft2"));
		Aircraft first = Plane("aircraft1"), second = Plane("aircraft2");
		Assert.InRange(first.gate, 1, 5);
		Assert.InRange(second.gate, 6, 12);
		Vector3 stand = GameObject.Find("Gates/gate" + first.gate + "/stand").transform.position;
		Assert.Equal(2, first.aircraftPath.path.Count);
		Assert.Equal(stand.x, first.aircraftPath.path[1].x);
		Assert.Contains("plane 0 is given gate " + first.gate, World.log.ToString());
	}
}
