// The lodge's skill tree: a skill point raises a skill by one; skill 6 is yes or no.
using UnityEngine;

public class SkillTree : MonoBehaviour {

	public void IncSkill(int id) {
		int points = PlayerPrefs.GetInt("points");
		if (points > 0 && (id != 6 || PlayerPrefs.GetInt("skill6") < 1)) {
			PlayerPrefs.SetInt("points", points - 1);
			PlayerPrefs.SetInt("skill" + id, PlayerPrefs.GetInt("skill" + id) + 1);
		}
	}
}
