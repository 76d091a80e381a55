// The map camera: while active, dragging with the left mouse button pans it.
using UnityEngine;

public class ZoomMap : MonoBehaviour {

	public bool dontPan;
	private bool active = true;
	private Vector3 lastMouse;

	public void changeActive(bool value) {
		active = value;
	}

	void Update () {
		if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && active && !dontPan) {
			transform.position = transform.position - (Input.mousePosition - lastMouse);
		}
		lastMouse = Input.mousePosition;
	}
}
