/*
 * Drives the main menu scene. Start reads the Underworld branch flag, tries a Google Play Games
 * sign-in until one fails, hides the store and Play buttons off Android, and may jump straight to
 * the world map. Other methods open and close the lodge panel with a reversible zoom and fades,
 * confirm exiting, and load scenes through PlayerPrefs flags.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using System.Collections.Generic;
using GooglePlayGames;

public class MainMenu : MonoBehaviour {

	public GameObject secQuestion;
	public GameObject lodge;
	public GameObject mainMenu;
	public GameObject gPlay;
	public GameObject download;
	public GameObject world;
	public GameObject donation;
	public Text levelTxt;
	public GameObject loading;

	bool underworld;

	// Use this for initialization
	void Start () {

		if(GameObject.Find("Underworld")!=null){
			underworld=GameObject.Find("Underworld").GetComponent<Underworld>().branch;
		}


		// A failed sign-in stores 2 under "gplay", so later launches skip the attempt; a success
		// leaves the key unchanged.
		if(PlayerPrefs.GetInt("gplay")<2)
		{

			PlayGamesPlatform.Activate();
			Social.localUser.Authenticate((bool success) =>{
				if(!success){
					PlayerPrefs.SetInt("gplay",2);
				}

			});
		}
		if(gPlay!=null){
			if(Application.platform!=RuntimePlatform.Android){
				gPlay.SetActive(false);
				download.SetActive(true);
				donation.SetActive(false);
			}

			if(underworld){
				donation.SetActive(false);
			}
		}

		// While "intro" is 0, the world map loads after 0.1 s instead of showing the menu.
		if(PlayerPrefs.GetInt("intro")==0){
			Invoke("StartGame",0.1f);
		}

		// scenario is reset to -1 only when a lodge exists and no game is marked running;
		// ReallyExit clears that mark.
		if(lodge!=null && PlayerPrefs.GetInt("gamerunning")==0){

			PlayerPrefs.SetInt("scenario",-1);
		}
	}

	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartGame(){
		Analytics.CustomEvent("newGame",new Dictionary<string, object>{
		});
		loading.SetActive(true);
		PlayerPrefs.SetInt("masterSc",0);
		Application.LoadLevel("WorldMap");
	}

	public void ExitGame(){
		secQuestion.SetActive(true);
	}

	public void ReallyExit(){
		secQuestion.SetActive(false);
		PlayerPrefs.SetInt("gamerunning",0);
		Application.LoadLevel("MainMenu");
	}

	public void DontExit(){
		secQuestion.SetActive(false);
	}

	public void OpenLodge(){
		mainMenu.SetActive(false);
		gPlay.SetActive(false);
		download.SetActive(false);
		world.GetComponent<Animation>()["world_zoom"].speed=1;
		world.GetComponent<Animation>()["world_zoom"].time=0;
		world.GetComponent<Animation>().Blend("world_zoom");
		lodge.transform.parent.gameObject.SetActive(true);
		lodge.GetComponent<Image>().canvasRenderer.SetAlpha(0);
		lodge.GetComponent<Image>().CrossFadeAlpha(1,2,false);

		lodge.transform.parent.GetComponent<Image>().canvasRenderer.SetAlpha(0);
		lodge.transform.parent.GetComponent<Image>().CrossFadeAlpha(.65f,2f,false);

		levelTxt.text="Level: "+(PlayerPrefs.GetInt("Level")+1);
	}
	
	public void CloseLodge(){
		// Speed -1 starting from the clip's end plays the opening zoom backwards.
		world.GetComponent<Animation>()["world_zoom"].speed=-1;
		world.GetComponent<Animation>()["world_zoom"].time=world.GetComponent<Animation>()["world_zoom"].length;
		world.GetComponent<Animation>().Blend("world_zoom");
		lodge.transform.parent.GetComponent<Image>().CrossFadeAlpha(0,1f,false);
		lodge.GetComponent<Image>().CrossFadeAlpha(0,1f,false);
		// The one-second delay matches the one-second fades above, so the panel is hidden once it
		// is transparent.
		Invoke("ResetMainMenu",1f);
	}

	void ResetMainMenu(){
		lodge.transform.parent.gameObject.SetActive(false);
		mainMenu.SetActive(true);
		if(Application.platform==RuntimePlatform.Android){
			gPlay.SetActive(true);
		} else {
			download.SetActive(true);
		}
	}

	public void VisitFacebook(){
		Application.OpenURL("http://www.facebook.com/worldpeacesimulator/");
	}

}
