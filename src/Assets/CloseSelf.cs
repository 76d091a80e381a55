using UnityEngine;

public class CloseSelf : MonoBehaviour {

    public GameObject whatToClose;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void CloseMe() {
        // Deactivates rather than destroys; whatToClose must be assigned before calling.
        whatToClose.SetActive(false);
    }
}
