// The game speed: the time between two rounds of the simulation.
using UnityEngine;

public class WaitConfig : MonoBehaviour {

	public float waitTime;
}
