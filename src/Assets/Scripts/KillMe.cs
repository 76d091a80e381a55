using UnityEngine;

public class KillMe : MonoBehaviour {

	public float delay;

	// Use this for initialization
	void Start () {
		// delay is counted in seconds from Start.
		Invoke("DestroySelf",delay);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void DestroySelf(){
		Destroy (gameObject);
	}
}
