/*
 * Keeps the whole game state (countries, pairwise relation, support and treaty matrices, calendar,
 * cooldowns and AI settings) and stores it as Base64 text of a BinaryFormatter stream. Save
 * serializes this instance. Load reads the text back from PlayerPrefs on web player builds, or
 * from a file in the persistent data path otherwise. It then copies each field of the decoded
 * object onto this one, so existing references to this Data stay valid. SaveDataBinder limits
 * which types the decoder will build, and InitData allocates fresh countries for a new game.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;

[System.Serializable]
public class Data {

	public CountryData[] allCountries;
	public int playerID;
	/// <summary>
	/// Indexed [i,j] by country index, so its size follows allCountries; it loads because
	/// SaveDataBinder unwraps the array down to float before checking.
	/// </summary>
	public float[,] relations;

	public float precisePolitics;

	public int currentYear;
	public int currentMonth;
	public int delayYearMonth;

	public bool[,] supporting;
	public bool[,] peaceTreaty;

	public int currentRank;

	public int[] politicCosts;

	public int warCooldown;
	public int warCDBase;
	public int maneuverCooldown;
	public int manCDBase;
	public int planetaryCooldown;
	public int planCDBase;
	public int diploCooldown;
	public int zombieCooldown;
	public int diseaseCooldown;
	public int diseaseCDBase;
	public int h2oCooldown;
	public int guerillaCooldown;
	public int newInfection;

	public int nrOfFriends;
	public int AIID;
	public int AIAttack;
	public int AIAgression;

	public int [] aiCountriesID;
	public int [] playerAlliesID;

	public bool infectionUsed;

	public int borderCooldown;
	public int borderCDBase;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A field added to Data must also be copied here, or it is saved but left unchanged on load. A
	/// missing save file makes StreamReader throw, and text that is not Base64 makes
	/// FromBase64String throw; neither is caught here.
	/// </summary>
	public void Load(){

		string encodedData = string.Empty;
		if(Application.isWebPlayer){
			encodedData=PlayerPrefs.GetString("data");
		} else {
			StreamReader sr = new StreamReader(Application.persistentDataPath+"/save");
			encodedData= sr.ReadToEnd();
			sr.Close();
		}
		
		byte[] bytesToDecode= System.Convert.FromBase64String(encodedData);

		BinaryFormatter bf = new BinaryFormatter();
		// Set before Deserialize, so every type name in the stream is resolved through
		// SaveDataBinder.
		bf.Binder = new SaveDataBinder();
		MemoryStream ms = new MemoryStream(bytesToDecode);
		// The as cast gives null if the root object is not a Data, and the field copies below then
		// throw.
		Data newData = bf.Deserialize(ms) as Data;
		allCountries=newData.allCountries;
		playerID=newData.playerID;
		relations=newData.relations;
		precisePolitics=newData.precisePolitics;
		currentYear=newData.currentYear;
		currentMonth=newData.currentMonth;
		
		delayYearMonth=newData.delayYearMonth;
		supporting=newData.supporting;
		peaceTreaty=newData.peaceTreaty;
		currentRank=newData.currentRank;

		politicCosts=newData.politicCosts;

		warCooldown=newData.warCooldown;
		warCDBase=newData.warCDBase;

		maneuverCooldown=newData.maneuverCooldown;
		manCDBase=newData.manCDBase;
		
		planetaryCooldown=newData.planetaryCooldown;
		planCDBase=newData.planCDBase;
		
		diploCooldown=newData.diploCooldown;
		
		zombieCooldown=newData.zombieCooldown;

		diseaseCooldown=newData.diseaseCooldown;
		diseaseCDBase=newData.diseaseCDBase;

		h2oCooldown=newData.h2oCooldown;

		guerillaCooldown=newData.guerillaCooldown;

		newInfection=newData.newInfection;

		nrOfFriends=newData.nrOfFriends;
		AIID=newData.AIID;

		AIAttack=newData.AIAttack;
		AIAgression=newData.AIAgression;

		borderCDBase=newData.borderCDBase;
		borderCooldown=newData.borderCooldown;

		aiCountriesID=newData.aiCountriesID;
		playerAlliesID=newData.playerAlliesID;

		infectionUsed=newData.infectionUsed;
	}

	public void Save(){

		// Searilize and save Data
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream ms = new MemoryStream();
		bf.Serialize(ms, this);
		string encodedData = System.Convert.ToBase64String(ms.GetBuffer());
		
		// Save and Load must agree on the PlayerPrefs key "data" and the file name "save";
		// changing one side alone breaks loading.
		if(Application.isWebPlayer){
			PlayerPrefs.SetString("data",encodedData);
		}else {
			using(StreamWriter sw = new StreamWriter(Application.persistentDataPath+"/save")){
				sw.Write(encodedData);
			}
		}
	}

	/// <summary>
	/// Every slot gets an empty CountryData, so callers can set fields without null checks; a size
	/// of 0 gives an empty array.
	/// </summary>
	public void InitData(int size){
		allCountries = new CountryData[size];
		for(int i =0; i<size;i++){
			allCountries[i]=new CountryData();
		}
	}
}

/// <summary>
/// Maps each type name in a save stream to a type. It accepts Data, CountryData, strings,
/// primitives and arrays of these at any nesting depth, and throws SerializationException for
/// anything else, so Load fails rather than build it. Example: "System.Single[,]" unwraps once to
/// Single, a primitive, so the relations matrix is accepted.
/// </summary>
sealed class SaveDataBinder : SerializationBinder {

	public override System.Type BindToType(string assemblyName, string typeName){
		if(typeName==typeof(Data).FullName){
			return typeof(Data);
		}
		if(typeName==typeof(CountryData).FullName){
			return typeof(CountryData);
		}
		System.Type type = System.Type.GetType(typeName+", "+assemblyName);
		System.Type element = type;
		while(element!=null && element.IsArray){
			element=element.GetElementType();
		}
		if(element!=null && (element.IsPrimitive || element==typeof(string) || element==typeof(Data) || element==typeof(CountryData))){
			return type;
		}
		throw new SerializationException("Unexpected type in save data: "+typeName);
	}
}
