/*
 * Checks the airport scene's scripts through their public methods: gate assignment and the queues
 * of aircraft waiting for a gate, the jeep, the service trucks, the door and the jet bridge. Each
 * test opens a scene after World.Fresh, then moves game time with Engine.Run, which runs
 * Math.Round(seconds / frameTime) frames, 30 a second unless frameTime is changed. Motion is
 * judged by sampling positions and Euler angles before and after chosen spans, with tolerances for
 * the frame-by-frame float sums.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AirportTests
{
	static Aircraft Plane(string name) { return World.Get<Aircraft>(name); }
	/// <summary>
	/// GameObject.Find returns only active objects, and a "parent/child" path is followed below the
	/// first active object of the first name.
	/// </summary>
	static GameObject Go(string path) { return GameObject.Find(path); }

	static float Distance(Vector3 a, Vector3 b)
	{
		Vector3 d = a - b;
		return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}

	/// <summary>
	/// Folds a 0 to 360 Euler angle into -180 to 180, so a door swung to 320 degrees reads as -40.
	/// </summary>
	static float Angle(float degrees) { return degrees > 180 ? degrees - 360 : degrees; }

	static void OpenAirport(string airport)
	{
		World.Fresh();
		World.Open(airport);
	}

	[Fact]
	public void EachApronGivesAFreeGateOfItsOwnAndThePathLeadsThere()
	{
		OpenAirport("Boston");
		GateManager.assignAvailableGate(Go("aircraft1"));
		GateManager.assignAvailableGate(Go("aircraft2"));
		Aircraft first = Plane("aircraft1"), second = Plane("aircraft2");
		// aircraft1 is expected to get one of gates 1 to 5 and aircraft2 one of gates 6 to 12; the
		// path's second point must line up with that gate's stand.
		Assert.InRange(first.gate, 1, 5);
		Assert.InRange(second.gate, 6, 12);
		Vector3 stand = Go("Gates/gate" + first.gate + "/stand").transform.position;
		Assert.Equal(2, first.aircraftPath.path.Count);
		Assert.Equal(stand.x, first.aircraftPath.path[1].x);
		Assert.Contains("plane 0 is given gate " + first.gate, World.log.ToString());
	}

	[Fact]
	public void WithEveryGateTakenTheAircraftWaitInTurnUntilGatesAreFreed()
	{
		OpenAirport("Boston");
		GameObject waiting = Go("aircraft2"), next = Go("aircraft1");
		Aircraft plane = Plane("aircraft2"), other = Plane("aircraft1");
		// Nothing frees a gate here, so seven calls for the same aircraft take seven different
		// gates; sorted, they must be 6 to 12, as Enumerable.Range(6, 7) yields.
		int[] gates = Enumerable.Range(0, 7).Select(i => { GateManager.assignAvailableGate(waiting); return plane.gate; }).OrderBy(g => g).ToArray();
		Assert.Equal(Enumerable.Range(6, 7), gates);
		// An eighth call finds every gate taken, so the aircraft is left without a gate and held
		// at speed 0; moving the other aircraft to apron 2 then queues it behind, in arrival
		// order.
		GateManager.assignAvailableGate(waiting);
		Assert.Equal(0, plane.gate);
		Assert.Equal(0, plane.speed);
		Assert.Equal(0, plane.speedAssigned);
		other.apron = 2;
		GateManager.assignAvailableGate(next);
		Assert.Equal(new[] { waiting, next }, GateManager.waitingAircraftApron2);

		// A made-up aircraft holding gate 9 on apron 2 frees that gate, and the head of the queue
		// is expected to take it at taxi speed.
		GameObject leaving = new GameObject("aircraft3");
		leaving.AddComponent<Aircraft>().apron = 2;
		leaving.GetComponent<Aircraft>().gate = 9;
		GateManager.makeGateAvailable(leaving);
		Assert.Equal(9, plane.gate);
		Assert.Equal(plane.taxiSpeed, plane.speedAssigned);
		Assert.Equal(new[] { next }, GateManager.waitingAircraftApron2);
		GateManager.makeGateAvailable(waiting);
		Assert.Equal(9, other.gate);
		Assert.Empty(GateManager.waitingAircraftApron2);
	}

	[Fact]
	public void SeattlePoolsAllTwelveGates()
	{
		OpenAirport("Seattle");
		// With the airport set to Seattle, twelve calls for one aircraft take all of gates 1 to
		// 12, and a thirteenth call queues it on apron 1.
		GameManager.airport = Airport.Seattle;
		GameObject go = Go("aircraft2");
		int[] gates = Enumerable.Range(0, 12).Select(i => { GateManager.assignAvailableGate(go); return Plane("aircraft2").gate; }).OrderBy(g => g).ToArray();
		Assert.Equal(Enumerable.Range(1, 12), gates);
		GateManager.assignAvailableGate(go);
		Assert.Equal(0, Plane("aircraft2").gate);
		Assert.Equal(new[] { go }, GateManager.waitingAircraftApron1);
	}

	[Fact]
	public void TheConnectedJeepHoldsTheNoseThenDrivesOffAndParks()
	{
		OpenAirport("Boston");
		JeepMotion jeep = World.Get<JeepMotion>("jeep");
		Transform wheel = Go("jeep/frontLeftWheel").transform;
		Vector3 home = jeep.transform.position;
		jeep.connectVehicle();
		Engine.Run(1);
		Aircraft plane = jeep.aircraft;
		// After 30 frames the jeep is expected at the nose: noseWheelOffset.z + 8 along x from the
		// plane, 2.8 below field elevation, and turned to 90 degrees.
		Vector3 nose = plane.transform.position + new Vector3(plane.noseWheelOffset.z + 8, 0, 0);
		Assert.True(Distance(new Vector3(nose.x, plane.main.fieldElevation - 2.8f, nose.z), jeep.transform.position) < 0.01f);
		Assert.Equal(90, jeep.transform.eulerAngles.y, 2);
		Assert.Equal(0, wheel.localRotation.x);

		plane.pushback = true;
		Engine.Run(0.5f);
		Assert.NotEqual(0, wheel.localRotation.x);
		plane.pushback = false;

		jeep.sendVehicleAway();
		Vector3 at = jeep.transform.position;
		// sendVehicleAway is followed by 30, 447 and 6 frames. The jeep should be about 14 units
		// further along x after one second, still departing at 15.9 s, and parked at 16.1 s.
		Engine.Run(1);
		Assert.Equal(at.x + 14, jeep.transform.position.x, 0);
		Engine.Run(14.9f);
		Assert.Equal("departing", jeep.state);
		Engine.Run(0.2f);
		Assert.Equal("parked", jeep.state);
		Assert.Equal(0, jeep.targetJeepWheelSpeed);

		plane.aircraftType = AircraftType.DH8;
		jeep.connectVehicle();
		Engine.Run(1);
		Assert.True(Distance(home, jeep.transform.position) < 0.01f);
	}

	[Fact]
	public void ServiceTrucksDriveOutForTheirTimeAndBack()
	{
		OpenAirport("Boston");
		// The tanker runs out for 7 s and the cargo truck for 10 s, both expected at 14 units a
		// second, which gives 98 and 140 units.
		foreach (var (name, seconds, wheel) in new[] { ("tanker", 7f, "tanker/chassis/rearAxle/wheel4"), ("cargoTruck", 10f, "cargoTruck/wheel2") })
		{
			VehicleMotion truck = World.Get<VehicleMotion>(name);
			Vector3 start = truck.transform.position;
			truck.moveOut();
			// The 0.4 s window spans the stop: the truck must travel more than one unit across it,
			// then not move in the next second.
			Engine.Run(seconds - 0.2f);
			Vector3 before = truck.transform.position;
			Engine.Run(0.4f);
			Vector3 stopped = truck.transform.position;
			Assert.True(Distance(before, stopped) > 1);
			Engine.Run(1);
			Assert.True(Distance(stopped, truck.transform.position) < 0.001f);
			Assert.Equal(14 * seconds, Distance(start, stopped), 0);
			Assert.NotEqual(0, Go(wheel).transform.localRotation.x);

			truck.moveBack();
			Engine.Run(seconds + 0.2f);
			Assert.True(Distance(start, truck.transform.position) < 1);
		}

		// at 60 frames a second the 0.03 s ticks still cover the tanker's 98 units
		World.Fresh();
		Engine.frameTime = 1f / 60;
		World.Open("Boston");
		VehicleMotion tanker = World.Get<VehicleMotion>("tanker");
		Vector3 from = tanker.transform.position;
		tanker.moveOut();
		// At this rate Run(8) is 480 frames, which is more than the tanker's 7 s out.
		Engine.Run(8);
		Assert.Equal(98, Distance(from, tanker.transform.position), 0);
	}

	[Fact]
	public void TheDoorSwingsAndPinsItsPartsOnlyWhenAllAreSet()
	{
		OpenAirport("Boston");
		DoorScript door = World.Get<DoorScript>("door");
		Engine.Run(1);
		// After 30 frames the door should be partway open. After 20 s more it rests at -40
		// degrees, with both wheels and the shadow pinned at their heights.
		Assert.InRange(Angle(door.transform.localRotation.eulerAngles.y), -39, -1);
		Engine.Run(20);
		Assert.Equal(-40, Angle(door.transform.localRotation.eulerAngles.y), 0);
		Assert.Equal(4.32f, door.wheel1.position.y, 3);
		Assert.Equal(4.32f, door.wheel2.position.y, 3);
		Assert.Equal(3.95f, door.shadow.position.y, 3);
		Assert.Equal(0, door.wheel1.localRotation.y);

		door.ChangeDoorState();
		Engine.Run(20);
		Assert.Equal(0, Angle(door.transform.localRotation.eulerAngles.y), 0);

		// With the shadow cleared, the parts are no longer pinned, so wheel1 keeps the local
		// offset set here and ends at world height 5.
		door.shadow = null;
		door.wheel1.localPosition = new Vector3(0, 1, 0);
		Engine.Run(0.1f);
		Assert.Equal(5, door.wheel1.position.y, 3);
	}

	[Fact]
	public void TheJetBridgeTiltsBetweenItsAngles()
	{
		OpenAirport("Boston");
		GateHeightScript bridge = World.Get<GateHeightScript>("jetBridge");
		Engine.Run(20);
		// 600 frames bring the bridge to gateAngle. ChangeDoorState then tilts it back: it is
		// partway after one second and at neutralAngle after 20.
		Assert.Equal(bridge.gateAngle, Angle(bridge.transform.localRotation.eulerAngles.x), 0);
		bridge.ChangeDoorState();
		Engine.Run(1);
		Assert.InRange(Angle(bridge.transform.localRotation.eulerAngles.x), 1, bridge.gateAngle - 1);
		Engine.Run(20);
		Assert.Equal(bridge.neutralAngle, Angle(bridge.transform.localRotation.eulerAngles.x), 0);
	}
}
