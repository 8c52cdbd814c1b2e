using UnityEngine;

/// <summary>
/// The airport scene's main script: it holds the field elevation and opens the airport with every gate free.
/// </summary>
public class Main : MonoBehaviour
{
	public float fieldElevation;

	void Start()
	{
		GateManager.initialize();
	}
}
