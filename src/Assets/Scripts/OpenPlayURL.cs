using UnityEngine;

public class OpenPlayURL : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenUrl(){
		// ExternalEval runs this JavaScript in the hosting page, so it only acts in a web player
		// build.
		Application.ExternalEval("window.open('http://play.google.com/store/apps/details?id=com.torteren.worldpeace','_blank')");
	}
}
