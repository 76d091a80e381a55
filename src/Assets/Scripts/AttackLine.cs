// A war: the line from the attacker to the attacked country, and the rounds the war has left.
using UnityEngine;

public class AttackLine : MonoBehaviour {

	public Country attacker;
	public Country attacked;
	public int warLength;

	public void DrawLine(Country from, Country to, int length) {
		attacker = from;
		attacked = to;
		warLength = length;
		LineRenderer line = gameObject.AddComponent<LineRenderer>();
		line.SetVertexCount(2);
		line.SetPosition(0, from.transform.position);
		line.SetPosition(1, to.transform.position);
	}
}
