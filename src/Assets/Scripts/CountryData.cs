/*
 * Holds one country's simulation state as plain public fields. Most stats come in a current value,
 * a start value and a trend. Population, war, conquest and death flags and scenario switches sit
 * beside them. Data keeps an array of these and writes it with BinaryFormatter.
 */
using UnityEngine;

/// <summary>
/// Without this attribute BinaryFormatter would refuse to write the allCountries array in
/// Data.Save.
/// </summary>
[System.Serializable]
public class CountryData{

	public string name;
	public float power;
	public float startPower;
	public float powerTrend;
	public float powerTarget;

	public float defenseBudget;

	public float stability;
	public float startStability;
	public float stabilityTrend;

	public float wealth;
	public float startWealth;
	public float wealthTrend;


//Increase in military spending
	public float aggro;
	public float startAggro;
	public float aggroTrend;

	public float happiness;
	public float startHappiness;
	public float happinessTrend;
	
	public float wealthdist;
	public float startDist;
	public float wealthdistTrend;

	/// <summary>
	/// people and startPeople are 64-bit, so population totals can go past the int limit of about
	/// 2.1 billion.
	/// </summary>
	public  long people;
	public  long startPeople;
	public  int birthRate;
	public  float infrastruct;
	public  float startInfr;
	public  float infraTrend;
	public  float targetInfr;

	public  float terrainDef;
	public  float terror;
	public  float noTerrorInCountry;

	public bool isPlayerCountry;
	public  float politicModifier;
	public  string difficulty;

	public int birthBonus;
	public int happinessBonus;

	public  int monthSinceWar;

	public  bool died;
	public float income;
	public float upkeep;

	public int yearOfDeath;
		
	public bool civilWar;

	public int powerPolitics;
	public int neutrality;
	public int skillPop;
	public int zombies;
	public int scenario;

	public float basePower;

	public int conquestPointsPlayer;
	public int conquestPointsAI;
	public int cpNeeded;

	public bool conquerColor;

	public bool conquerable;
	public int conquered;

	public bool attackedByPlayer;
	public bool attackedByAI;

	public bool AIMainCountry;

	// Use this for initialization
	void Start () {
	
	}
	

	void Update () {
	
	}
}
