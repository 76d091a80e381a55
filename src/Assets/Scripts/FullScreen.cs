using UnityEngine;

public class FullScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ToggleFullscreen(){
		// Flips the current mode, so each call undoes the previous one.
		Screen.fullScreen = !Screen.fullScreen;
	}
}
