/*
 * Computes spendable master points as Level above 9, plus bonus points, minus points spent.
 * Example: Level 12, 2 bonus, 3 spent gives 3 + 2 - 3 = 2. The start button is enabled only above
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class MasterPoints : MonoBehaviour {

	public int masterPoints;
	public Text display;
	public Button startBtn;
	// Use this for initialization
	void Start () {

		masterPoints = PlayerPrefs.GetInt("Level")-9;
		if(masterPoints<0){
			masterPoints=0;
		}
		masterPoints+=PlayerPrefs.GetInt("bonuspoints")-PlayerPrefs.GetInt("pointsspent");
		if(masterPoints<0){
			masterPoints=0;
		}
		startBtn.interactable=masterPoints>0;
		display.text=masterPoints.ToString();
	
	}
	
	public void UpdateText () {

		Start();
	}

	public void StartMaster () {
		if(masterPoints>0){
			PlayerPrefs.SetInt("pointsspent",PlayerPrefs.GetInt("pointsspent")+1);
			PlayerPrefs.SetInt("scenario",GameObject.Find("ScenarioScreen").GetComponent<ScenarioWindow>().lastID);
			GameObject.Find("MainMenu").GetComponent<MainMenu>().StartGame();
			// Written after StartGame, which sets masterSc to 0, so the final stored value is 1.
			PlayerPrefs.SetInt("masterSc",1);
		}
	}
}
