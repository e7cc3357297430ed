/*
 * Holds the player's progress: id, gold, booster counts, best endless score, the daily reward
 * string, per-mode unlock states and per-map records. Awake loads these from four StorageLocal
 * keys, or builds defaults if any key is missing. SavePlayerData writes them back as dash-joined
 * strings. Each map record is a colon-separated string "mapID:stars:achie:modeID:level" that
 * CheckStarMap, SetMapStar, GetMapAchie and SetMapUnlock find by linear scan on its first field.
 * The static instance is set in Start, and any later copy destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	public int id;
	public float gold;
	public int HealthBooster;
	public int StrengthBooster;
	public int DeadlyBooster;
	public int BestEndless;
	public string RewardDay;
	/// <summary>
	/// One state per game mode. 0 is the state that UnlockAllMap and BuyNewMode set and that
	/// SetMode never overwrites. A new player gets 0 for the first mode and 2 for every other mode.
	/// </summary>
	public List<int> modeUnlock;
	/// <summary>
	/// At most one record per mapID. Because the list is joined with '-', no field may contain '-'.
	/// </summary>
	public List<string> mapStar;
	public static Player instance;
	// Use this for initialization
	void Awake(){
		// If any one of the four keys is missing, the whole profile is reset, including data under
		// the keys that do exist.
		if ((StorageLocal.exist("PersonalInfo") == false) 
			|| (StorageLocal.exist("ModeUnlock") == false) || (StorageLocal.exist("MapStar") == false) || (StorageLocal.exist("DailyReward") == false)) {
			LoadNewPlayer ();
		} else {
			LoadPlayerData ();
		}
	}

	void Start(){
        // The first Player to reach Start becomes the persistent instance. Until then, instance is
        // null for callers in other Awake methods.
        if (instance == null) {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if (instance != this ){
			Destroy(gameObject);
		}
	}

	void LoadNewPlayer(){
		// The integer overload of Random.Range excludes the upper bound, so id falls in 0 to 1994.
		id = Random.Range (0, 1995);
		gold = 1000;
		HealthBooster = 1;
		StrengthBooster = 1;
		DeadlyBooster = 1;
		BestEndless = 0;
		RewardDay = "11:11:2016:0";
		modeUnlock = new List<int> ();
		// The number of modes comes from the "map" array in the data_map resource. Three entries
		// give modeUnlock [0, 2, 2].
		TextAsset myTextAsset = (TextAsset)Resources.Load("data_map", typeof(TextAsset));
		string json = myTextAsset.text;
		SimpleJSON.JSONNode jsonObj = SimpleJSON.JSONNode.Parse (json);
		SimpleJSON.JSONArray listMode = jsonObj ["map"].AsArray;

		modeUnlock.Add (0);
		for (int i = 1; i < listMode.Count; i++) {
			modeUnlock.Add (2);
		}
		// Seeds the first map record: map 0, 0 stars, mode 0, level 0.
		SetMapUnlock (0, 0, 0);
	}

	public void UnlockAllMap(GameData data){
		for (int i=0; i<modeUnlock.Count; i++){
			modeUnlock[i] = 0;
		}
		// Maps not yet in mapStar are added with 0 stars at their modeID and level position; stars
		// already earned stay.
        for (int i = 0; i < data.GameMode.Length; i++){
			List<MapData> collectedListMap = data.GameMode[i].listMap;
			for (int j = 0; j < collectedListMap.Count; j++) {
				SetMapUnlock (collectedListMap[j].mapID, i, j);
			}
		}
	}

	void LoadPlayerData(){
		string collectInfo = StorageLocal.get ("PersonalInfo");
		// The field order here must match the order in SavePlayerData: id, gold, health, strength,
		// deadly, best endless.
		id = int.Parse (collectInfo.Split (new char[]{ '-' })[0]);
        gold = int.Parse (collectInfo.Split (new char[] { '-' })[1]);
        HealthBooster = int.Parse (collectInfo.Split (new char[] { '-' })[2]);
		StrengthBooster = int.Parse (collectInfo.Split (new char[] { '-' })[3]);
		DeadlyBooster = int.Parse (collectInfo.Split (new char[] { '-' })[4]);
		BestEndless = int.Parse (collectInfo.Split (new char[] { '-' })[5]);

		string collectModeLock = StorageLocal.get ("ModeUnlock");
		for (int i = 0; i < collectModeLock.Split (new char[]{ '-' }).Length; i++) {
			// These values are appended to the existing list, so the list's contents before
			// loading are kept ahead of them.
			modeUnlock.Add (int.Parse(collectModeLock.Split (new char[]{ '-' })[i]));
		}

		string collectMapStar = StorageLocal.get ("MapStar");
		for (int i = 0; i < collectMapStar.Split (new char[]{ '-' }).Length; i++) {
			mapStar.Add (collectMapStar.Split (new char[]{ '-' })[i]);
		}

		RewardDay = StorageLocal.get ("DailyReward");
	}

	public void SavePlayerData(){
		// Joined in the same order that LoadPlayerData reads by index.
		string collectInfo = id+"-"+gold+"-"+HealthBooster+"-"+StrengthBooster+"-"+DeadlyBooster+"-"+BestEndless;
		StorageLocal.put ("PersonalInfo", collectInfo);

		string collectModeLock = string.Empty;
		for (int i = 0; i < modeUnlock.Count; i++) {
			collectModeLock+=modeUnlock[i];
			if(i<modeUnlock.Count-1){
				collectModeLock+= "-";
			}
		}
		StorageLocal.put ("ModeUnlock", collectModeLock);

		string collectMapStar = string.Empty;
		// Records keep their ':' and '.' separators, so splitting on '-' when loading gives back
		// the same entries.
		for (int i = 0; i < mapStar.Count; i++) {
			collectMapStar+=mapStar[i];
			if(i<mapStar.Count-1){
				collectMapStar+= "-";
			}
		}
		StorageLocal.put ("MapStar", collectMapStar);
		StorageLocal.put ("DailyReward", RewardDay);
	}

	/// <summary>
	/// Returns the stored star count, or -1 when the map has no record. SetMapUnlock relies on -1
	/// to mean "not recorded yet".
	/// </summary>
	public int CheckStarMap(int mapID){
		for (int i = 0; i < mapStar.Count; i++) {
			int collectMapID = int.Parse(mapStar[i].Split(new char[]{ ':' })[0]);
			if(mapID == collectMapID){
				return int.Parse(mapStar[i].Split (new char[]{':'}) [1]);
			}
		}
		return -1;
	}

	/// <summary>
	/// An existing record is replaced only when the new star count is higher, and then the whole
	/// record is replaced, achievements included. For example, if 2 stars are stored and 1 comes
	/// in, nothing changes. A map with no record gets the new record appended.
	/// </summary>
	public void SetMapStar(int mapID, int newMapStar, string achie, int modeID, int mapLevel){
		string collectMapInfo = mapID + ":" + newMapStar + ":"+achie+":"+modeID+":"+mapLevel;
		for (int i = 0; i < mapStar.Count; i++) {
			int collectMapID = int.Parse(mapStar[i].Split(new char[]{ ':' })[0]);
			if(mapID == collectMapID){
				if(newMapStar > int.Parse(mapStar[i].Split(new char[]{ ':' })[1])){
					mapStar[i] = collectMapInfo;
				}
				return;
			}
		}
		mapStar.Add (collectMapInfo);
	}

	public int CheckMode(int index){
		return modeUnlock [index];
	}

	/// <summary>
	/// Marks the mode with state 0 and makes sure its first map has a record.
	/// </summary>
	public void BuyNewMode(int firstMapID, int modeID, int mapLevel){
		SetMode (modeID, 0);
		SetMapUnlock (firstMapID, modeID, mapLevel);
	}

	/// <summary>
	/// Once a mode's state is 0, later calls leave it at 0.
	/// </summary>
	public void SetMode(int index, int state){
		if (modeUnlock [index] == 0) {
			return;
		}
		modeUnlock [index] = state;
	}

	public void SetMapUnlock(int mapID, int modeID, int mapLevel){
		if (CheckStarMap (mapID) == -1) {
			// A new record starts with 0 stars and the achievement field "0.0.0".
			mapStar.Add ("" + mapID + ":0:0.0.0:" + modeID + ":" + mapLevel);
		}
	}

	/// <summary>
	/// Returns the third field of the map's record, or an empty string when the map has no record.
	/// </summary>
	public string GetMapAchie(int mapID){
		for (int i = 0; i < mapStar.Count; i++) {
			int collectMapID = int.Parse(mapStar[i].Split(new char[]{ ':' })[0]);
			if(mapID == collectMapID){
				return mapStar[i].Split (new char[]{':'}) [2];
			}
		}
		return string.Empty;
	}

}
