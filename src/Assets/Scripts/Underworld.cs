// Marks the build's branch; MainMenu, ScenarioWindow and DonationPanel read it.
using UnityEngine;

public class Underworld : MonoBehaviour {

	public bool branch;
}
