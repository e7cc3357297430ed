/*
 * Reads the data_map text resource in Awake and builds one GameModes for each top-level JSON
 * array. Each mode holds MapData built from its entries, and each map carries three star
 * requirements and its list of StickManDesc players. The GameOptions found in the scene is passed
 * to every MapRequirement and GameModes, which read the language from it. Start keeps the first
 * instance alive across scene loads as the static instance and destroys later copies, so the
 * parsed GameMode array stays reachable through it.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GameData : MonoBehaviour
{
    GameOptions options;
    public GameModes[] GameMode;
    public int OpenModeIndex;
    public int OpenMapIndex;
    public int loadMode;
    public int StartLoadID;
    public StickManDesc Player1;
    public StickManDesc Player2;
    public int mapSpike;
    public GameModes.Mode VersusMapMode;

    public static GameData instance;

    void Awake()
    {
        // Looked up before parsing because readJson passes this reference into every
        // MapRequirement and GameModes. FindObjectOfType returns null when no GameOptions exists
        // in the scene.
        options = FindObjectOfType<GameOptions>();
        callloadmap();
    }

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            // The singleton is claimed in Start, after Awake has already parsed the data, so a
            // duplicate also parses once before it is destroyed.
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void callloadmap() {
        // Resources.Load returns null when the resource is missing, and reading file.text would
        // then throw.
        TextAsset file = (TextAsset)Resources.Load("data_map", typeof(TextAsset));
        string textcontent = file.text;
        readJson(textcontent);
    }

    private void readJson(string data) {
        JSONNode jsonData = JSON.Parse(data);

        // The position of each inner array under map is the mode id. Index i becomes GameModes id
        // i, so array 0 is Classic and array 7 is Spiked, following the Mode enum order.
        JSONArray jMapMode = jsonData["map"].AsArray;
        GameMode = new GameModes[jMapMode.Count];
        Debug.Log("load data");
        for (int i = 0; i < jMapMode.Count;i++){
            JSONArray jMapList = jMapMode[i].AsArray;
            List<MapData> listMap = new List<MapData>();
            for (int ii = 0; ii < jMapList.Count;ii++) {
                JSONNode jMap = jMapList[ii];
                int mapid = jMap["id"].AsInt;
                // Order is the map's position inside its mode list and is not read from the JSON,
                // so the third entry gets order 2 whatever its id is.
                int order = ii;
                int jspike = jMap["spike"].AsInt;
                // Each map is expected to carry at least three star entries, read as w1, w2 and w3
                // in array order.
                JSONArray jStar = jMap["star"].AsArray;
                JSONNode jStar1 = jStar[0];
                MapRequirement w1 = new MapRequirement(jStar1["sid"].AsInt,jStar1["number"].AsInt, options);
                JSONNode jStar2 = jStar[1];
                MapRequirement w2 = new MapRequirement(jStar2["sid"].AsInt, jStar2["number"].AsInt, options);
                JSONNode jStar3 = jStar[2];
                MapRequirement w3 = new MapRequirement(jStar3["sid"].AsInt, jStar3["number"].AsInt, options);

                List<StickManDesc> listPlayer = new List<StickManDesc>();

                JSONArray jPlayers = jMap["players"].AsArray;

                for (int iii = 0; iii < jPlayers.Count;iii++) {
                    JSONNode jPlayer = jPlayers[iii];
                    Vector2 vectorPosition = new Vector2(jPlayer["x"].AsInt, jPlayer["y"].AsInt);
                    // One StickManDesc is built per players entry. Size is read as a floating
                    // value, and name and color are taken as raw strings.
                    StickManDesc stickDesc = new StickManDesc(jPlayer["bid"].AsInt, jPlayer["name"].Value, (float)jPlayer["size"].AsDouble, jPlayer["costume"].AsInt, jPlayer["hp"].AsInt, jPlayer["difficult"].AsInt, jPlayer["money"].AsInt, vectorPosition, jPlayer["weaponleft"].AsInt, jPlayer["weaponright"].AsInt,jPlayer["emit"].AsInt, jPlayer["color"].Value, true);
                    listPlayer.Add(stickDesc);
                }
                MapData mapData = new MapData(mapid, i, order, w1, w2, w3, listPlayer, jspike);
                listMap.Add(mapData);
            }
            GameMode[i] = new GameModes(listMap, i, options);
        }
    }
}
