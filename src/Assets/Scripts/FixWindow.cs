using UnityEngine;

public class FixWindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// At 16:9, ratio is about 1.47, height about 314, and y is 327-73, about 254. This runs
		// every frame.
		float ratio = (1.1f*((float)Screen.width/(float)Screen.height))/(4f/3f);
		RectTransform rect =gameObject.GetComponent<RectTransform>();
		Vector2 myVector = new Vector2(rect.sizeDelta.x,460f/ratio);
		rect.sizeDelta=myVector;

		float diff = ((460f-460f/ratio)/2f);
		myVector = new Vector2(rect.anchoredPosition.x,327f-diff);
		rect.anchoredPosition= myVector;
	}
}
