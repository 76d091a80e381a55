using UnityEngine;

public class DontPan : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StopPanning(){
		// Needs an object named "Main Camera" with a ZoomMap component, or this throws.
		GameObject.Find("Main Camera").GetComponent<ZoomMap>().dontPan=true;
	}

	public void StartPanning(){
		GameObject.Find("Main Camera").GetComponent<ZoomMap>().dontPan=false;
	}
}
