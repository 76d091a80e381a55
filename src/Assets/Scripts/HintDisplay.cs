/*
 * Writes a fixed help text into hintText, chosen by hintID. hintID is a public field set outside
 * this code and is read only when ShowHint runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintDisplay : MonoBehaviour {

	/// <summary>
	/// Valid values are 0 to 12. Any other value leaves hintText unchanged, because the switch has
	/// no default case.
	/// </summary>
	public int hintID;
	public Text hintText;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowHint(){
		switch(hintID){
		// Cases 0 to 9 explain single country values, ordered alphabetically by their display
		// names from Aggro to wealth distribution.
		case 0:
			hintText.text="Aggro increases military spendings and the chance that this country will start a war.";
			break;
		case 1:
			hintText.text="Force determines how many casualties this country will cause in a war and how much infrastructure will be destroyed. Countries with higher force tend to attack countries that have lower force. There's a minimum force to start a war. Force itself is also destroyed during war. Force costs upkeep on wealth.";
			break;
		case 2:
			hintText.text="Happiness depends on wealth on how the wealth is distributed. High happiness values increase the stability of the country over time.";
			break;
		case 3:
			hintText.text="Infrastructure determines how much wealth is generated in that country. Infrastructure can be destroyed in wars and will be rebuild to a certain extent in peace times.";
			break;
		case 4:
			hintText.text="If a country's population drops to 0 the country gets defeated. Population slowly increases over time. Wars or attacks cause casualties to population.";
			break;
		case 5:
			hintText.text="Stability of a country depends on the happiness of its people and the military force of the country. If stability falls too low a civil war might start in that country.";
			break;
		case 6:
			hintText.text="Terrain Advantage reduces the casualties of war in that country.";
			break;
		case 7:
			hintText.text="Terror is caused by terrorists attacks globally or especially if the country itself was the target of a terrorist attack. Terror increases aggro of that country, increases military spending beyond reasonable limits and reduces happiness. A country with low military force and bad relations to another country might start a terrorist attack.";
			break;
		case 8:
			hintText.text="Wealth is generated through infrastructure and population size. It will be spend on military force depending on the aggro level. It heavily influences the country's happiness. If it drops very low people are starving.";
			break;
		case 9:
			hintText.text="A positive wealth distribution will create more happiness per wealth. A negative distribution will cause the opposite.";
			break;
		// Cases 10 to 12 explain ties between countries: relation values, help in defending, and
		// humanitarian aid.
		case 10:
			hintText.text="Low relation numbers will increase the chance that countries attack each other. Relations worsen over time. They are influenced by war, terrorist or nuclear attacks, defending or humanitary support. If a relation reaches a positive high those countries will sign a peace treaty.";
			break;
		case 11:
			hintText.text="If relations between countries are good and they are close to each other they might help defending against an attacker. They lend some military force to the attacked country and relations are improved further.";
			break;
		case 12:
			hintText.text="If a country is very wealthy it might decide to support another country with humanitary help. Then it transfers some of its wealth to the other country.";
			break;
		}
	}
}
