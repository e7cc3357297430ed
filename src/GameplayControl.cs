/*
 * Runs one fight from what GameData holds. Start reads loadMode and spawns fighters through
 * CreateStickMan, turns on at most one spike set and hides every panel. isWaiting and isEndGame
 * together gate player movement in FixedUpdate, the timer in Update, pausing and boosters.
 * ClickStart, ClickPause and ClickResume switch isWaiting. CheckEndGame receives the fighter that
 * died, counts kills and gold, and then ends the fight, saves and shows the result, or spawns the
 * next endless enemy. The buttons built by GameplayScene reach the private Click and Use methods
 * by name, and each of them leaves through LoadScene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using modelplugin;

/// <summary>
/// Starts the fight that MenuGame handed over in GameData (0 level, 1 endless, 2 versus), drives the
/// player's joystick, the HUD, boosters and the end of the fight, and serves effects to the fighters.
/// </summary>
public class GameplayControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Host reads it to list fighters and to resolve "N.Part" names.
    /// </summary>
    public static GameplayControl instance;

    /// <summary>
    /// True before a level is started and while paused. isEndGame is only ever set to true here,
    /// which stops input, the timer and boosters for the rest of the scene.
    /// </summary>
    public bool isWaiting;
    public bool isEndGame;

    public GameObject stickManPrefab;
    public GameObject[] weaponPrefabs;
    public GameObject bloodP, smokeP, textPrefab;
    // Spike sets by map spike value - 1: side, top and bottom, full.
    public GameObject[] spikeSets;

    public AudioSource soundSource;
    public AudioClip swordSound, punchSound, blockSound, shootSound, deathSound;

    public GameObject infoPanel, tutorialPanel, pausePanel, endlessPanel;
    public Text infoTitle, campaignText, endlessTitle, timeValue, killsValue, boosterMessage;
    public Text[] goals;
    public GameObject startButton, nextLevelButton, restartButton, toLevelsPauseButton;
    public Text[] boosterCounts;
    public Transform joystick;

    /// <summary>
    /// Fighters in spawn order, so entry 0 is always the player's stick; dead fighters stay in the
    /// list.
    /// </summary>
    public List<StickMan> fighters = new List<StickMan>();

    private GameData data;
    private Player player;
    private GameOptions options;
    private MapData map;
    private StickMan playerStick;
    private StickMan playerStick2;
    /// <summary>
    /// Counts endless enemies spawned so far and picks the next one.
    /// </summary>
    private int endlessIndex;
    private float timeRun;
    private int kills;
    /// <summary>
    /// Allows one booster per fight; a newly loaded scene gets a new component with this false
    /// again.
    /// </summary>
    private bool usedBooster;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        data = FindObjectOfType<GameData>();
        player = FindObjectOfType<Player>();
        options = FindObjectOfType<GameOptions>();
        // Mirrors the joystick across x, so local (-50, -25) becomes (50, -25).
        if (!options.isLeftJoyStick)
            joystick.localPosition = new Vector3(-joystick.localPosition.x, joystick.localPosition.y, joystick.localPosition.z);
        int spike = 0;
        switch (data.loadMode)
        {
            case 0:
                // In level mode every fighter of the open map is spawned with that mode's
                // currMode.
                GameModes mode = data.GameMode[data.OpenModeIndex];
                map = mode.listMap[data.OpenMapIndex];
                foreach (StickManDesc desc in map.listPlayer)
                    CreateStickMan(desc, mode.currMode);
                spike = map.spike;
                break;
            case 1:
                // Endless uses the first player description of the first map of the first mode as
                // the player, in Classic mode.
                CreateStickMan(data.GameMode[0].listMap[0].listPlayer[0], GameModes.Mode.Classic);
                NextEndlessEnemy();
                break;
            case 2:
                CreateStickMan(data.Player1, data.VersusMapMode);
                // The second versus fighter is kept so FixedUpdate can drive it with the "2" axes.
                playerStick2 = CreateStickMan(data.Player2, data.VersusMapMode);
                // Boxing versus always has no spikes; endless also leaves spike at 0.
                spike = data.VersusMapMode == GameModes.Mode.Boxing ? 0 : data.mapSpike;
                break;
        }
        // Only index spike - 1 is turned on: spike 3 leaves FullSpikes alone on, and spike 0 makes
        // i == -1 fail for every set, so all are off.
        for (int i = 0; i < spikeSets.Length; i++)
            spikeSets[i].SetActive(i == spike - 1);

        infoPanel.SetActive(false);
        tutorialPanel.SetActive(false);
        pausePanel.SetActive(false);
        endlessPanel.SetActive(false);
        // The pause menu's ToLevels button is shown only in level mode.
        toLevelsPauseButton.SetActive(data.loadMode == 0);
        RefreshBoosters();
        // Only levels wait for Start; endless and versus fights begin at once.
        isWaiting = data.loadMode == 0;
        if (isWaiting)
        {
            // With the tutorial on, the info panel appears only after the tutorial is closed.
            if (options.isOpenTut)
                tutorialPanel.SetActive(true);
            else
                ShowInfo();
        }
    }

    StickMan CreateStickMan(StickManDesc desc, GameModes.Mode mode)
    {
        GameObject obj = (GameObject)Instantiate(stickManPrefab, desc.spawnPosition, Quaternion.identity);
        // desc.size scales the whole fighter uniformly; a size of 1.5 gives scale (1.5, 1.5, 1.5).
        obj.transform.localScale = Vector3.one * desc.size;
        StickMan stick = obj.GetComponent<StickMan>();
        stick.SetStickManMode(desc, mode);
        // A weapon is instantiated from the prefab whose index equals its type value, unless the
        // hand is Unarmed.
        if (desc.leftHand != BaseWeapon.WeaponType.Unarmed)
            stick.setWeaponToLeft(((GameObject)Instantiate(weaponPrefabs[(int)desc.leftHand])).GetComponent<BaseWeapon>());
        if (desc.rightHand != BaseWeapon.WeaponType.Unarmed)
            stick.setWeaponToRight(((GameObject)Instantiate(weaponPrefabs[(int)desc.rightHand])).GetComponent<BaseWeapon>());
        // The first fighter created becomes the player. Later fighters get an AIControl aimed at
        // the player's head unless their description is marked as a player.
        if (playerStick == null)
        {
            playerStick = stick;
        }
        else if (!desc.isPlayer)
        {
            AIControl ai = obj.AddComponent<AIControl>();
            ai.target = playerStick.head.transform;
            ai.difficulty = desc.difficult;
            ai.money = desc.money;
        }
        fighters.Add(stick);
        return stick;
    }

    void NextEndlessEnemy()
    {
        List<StickManDesc> enemies = new List<StickManDesc>();
        // Collects every non-player description of every map of every mode, in order, and cycles
        // through them. With 5 enemies, the 7th call has endlessIndex 6 and spawns enemy 6 % 5 =
        // 1.
        foreach (GameModes mode in data.GameMode)
            foreach (MapData m in mode.listMap)
                enemies.AddRange(m.listPlayer.FindAll(p => !p.isPlayer));
        CreateStickMan(enemies[endlessIndex % enemies.Count], GameModes.Mode.Classic);
        endlessIndex++;
    }

    void ShowInfo()
    {
        infoPanel.SetActive(true);
        // The map number is shown from 1, so OpenMapIndex 0 reads as level 1.
        infoTitle.text = data.GameMode[data.OpenModeIndex].modeName + " " + Share.languagemode.languages["LEVEL "].getLanguage(options.getlanguage()) + (data.OpenMapIndex + 1);
        campaignText.gameObject.SetActive(false);
        startButton.SetActive(true);
        nextLevelButton.SetActive(false);
        restartButton.SetActive(false);
        // The saved achievement string is split on '.', so "1.0.1" stars goals 1 and 3.
        ShowGoals(player.GetMapAchie(map.mapID).Split('.'));
    }

    void ShowGoals(string[] achie)
    {
        MapRequirement[] reqs = { map.reqOne, map.reqTwo, map.reqThree };
        for (int i = 0; i < goals.Length; i++)
        {
            goals[i].text = reqs[i].ReqName;
            // A goal's star is on only when its entry is "1"; a shorter string leaves the
            // remaining stars off.
            goals[i].transform.GetChild(0).gameObject.SetActive(i < achie.Length && achie[i] == "1");
        }
    }

    void FixedUpdate()
    {
        if (isWaiting || isEndGame)
            return;
        // Axes are read every physics step, so values set by Host's move commands keep acting
        // until changed.
        playerStick.OnMove(new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")));
        if (playerStick2 != null)
            playerStick2.OnMove(new Vector2(Input.GetAxis("Horizontal2"), Input.GetAxis("Vertical2")));
    }

    void Update()
    {
        if (!isWaiting && !isEndGame)
            timeRun += Time.deltaTime;
        // The HUD shows whole seconds, so 12.9 displays as 12; the text keeps refreshing while
        // paused or ended.
        timeValue.text = ((int)timeRun).ToString();
        killsValue.text = kills.ToString();
    }

    public void CreateParticle(GameObject prefab, Vector3 position, float lifeTime)
    {
        // With particles turned off nothing is spawned; otherwise the instance is destroyed after
        // lifeTime seconds.
        if (!options.isOnParticle)
            return;
        Destroy(Instantiate(prefab, position, Quaternion.identity), lifeTime);
    }

    public void CreateText(string text, Color color, Vector3 position, int size, float angle, int order, float moveX, float moveY)
    {
        GameObject obj = (GameObject)Instantiate(textPrefab, position, Quaternion.identity);
        obj.GetComponent<Text>().text = text;
        obj.GetComponent<Text>().color = color;
        // Each hit text is removed after one second.
        Destroy(obj, 1f);
    }

    void PlaySound(AudioClip clip)
    {
        if (options.isOnSound)
            soundSource.PlayOneShot(clip);
    }

    public void PlaySwordSound() { PlaySound(swordSound); }
    public void PlayPunchSound() { PlaySound(punchSound); }
    public void PlayBlockSound() { PlaySound(blockSound); }
    public void PlayShootSound() { PlaySound(shootSound); }
    public void PlayDeathSound() { PlaySound(deathSound); }

    public void CheckEndGame(StickMan dead)
    {
        // Only the first result counts; later deaths change nothing once the fight has ended.
        if (isEndGame)
            return;
        // Kills and gold come only from non-player deaths, with the gold taken from the dead
        // fighter's AIControl.
        if (!dead.isPlayer)
        {
            kills++;
            player.gold += dead.GetComponent<AIControl>().money;
        }
        switch (data.loadMode)
        {
            case 0:
                // The player's death loses the level; the level is won once no living non-player
                // fighter is left.
                if (dead == playerStick)
                    EndLevel(false);
                else if (!fighters.Exists(f => !f.isPlayer && f.isAlive))
                    EndLevel(true);
                break;
            case 1:
                if (dead == playerStick)
                {
                    // The best endless score keeps the higher of the stored value and this run's
                    // kills.
                    player.BestEndless = Mathf.Max(player.BestEndless, kills);
                    EndFight(Share.languagemode.languages["KILLS"].getLanguage(options.getlanguage()) + " " + kills);
                }
                else
                    NextEndlessEnemy();
                break;
            case 2:
                // In versus the winner is whichever of the two player sticks did not die.
                StickMan winner = dead == playerStick ? playerStick2 : playerStick;
                EndFight(winner.StickName + " " + Share.languagemode.languages["WIN!"].getLanguage(options.getlanguage()));
                break;
        }
    }

    void EndLevel(bool win)
    {
        // A loss keeps all three entries at "0", so every goal shows unstarred.
        string[] achie = { "0", "0", "0" };
        campaignText.gameObject.SetActive(false);
        // With 10 maps, OpenMapIndex 9 gives hasNext false and the campaign-complete branch runs.
        bool hasNext = data.OpenMapIndex + 1 < data.GameMode[data.OpenModeIndex].listMap.Count;
        if (win)
        {
            MapRequirement[] reqs = { map.reqOne, map.reqTwo, map.reqThree };
            int stars = 0;
            for (int i = 0; i < reqs.Length; i++)
            {
                if (reqs[i].CheckAchie(playerStick, (int)timeRun, kills))
                {
                    achie[i] = "1";
                    stars++;
                }
            }
            // The entries are joined with '.', for example "1.0.1", matching the Split in
            // ShowInfo.
            player.SetMapStar(map.mapID, stars, string.Join(".", achie), data.OpenModeIndex, data.OpenMapIndex);
            if (hasNext)
            {
                // Winning unlocks the next map of the same mode.
                player.SetMapUnlock(data.GameMode[data.OpenModeIndex].listMap[data.OpenMapIndex + 1].mapID, data.OpenModeIndex, data.OpenMapIndex + 1);
            }
            else
            {
                campaignText.text = Share.languagemode.languages["GameCampaign"].getLanguage(options.getlanguage()) + data.GameMode[data.OpenModeIndex].modeName + Share.languagemode.languages["COMPLETED!"].getLanguage(options.getlanguage());
                campaignText.gameObject.SetActive(true);
                // Finishing the last map calls SetMode for the next mode, when there is one.
                if (data.OpenModeIndex + 1 < data.GameMode.Length)
                    player.SetMode(data.OpenModeIndex + 1, 1);
            }
        }
        // Progress is saved before the result panel appears.
        player.SavePlayerData();
        isEndGame = true;
        infoPanel.SetActive(true);
        infoTitle.text = Share.languagemode.languages[win ? "WIN!" : "LOSE!"].getLanguage(options.getlanguage());
        startButton.SetActive(false);
        // Next Level is offered only after a win with a further map in this mode.
        nextLevelButton.SetActive(win && hasNext);
        restartButton.SetActive(true);
        ShowGoals(achie);
        ShowAdmob.Instance.ShowInterstitial();
    }

    void EndFight(string title)
    {
        player.SavePlayerData();
        isEndGame = true;
        endlessTitle.text = title;
        endlessPanel.SetActive(true);
        ShowAdmob.Instance.ShowInterstitial();
    }

    public void KillOneEnemy()
    {
        StickMan enemy = fighters.Find(f => !f.isPlayer && f.isAlive);
        if (enemy != null)
            enemy.DoDie();
    }

    void UseBooster(int id)
    {
        // Checks run in this order: versus shows a message even when paused; waiting or ended
        // returns silently; a second booster shows a message; a zero count returns silently.
        if (data.loadMode == 2)
        {
            boosterMessage.text = Share.languagemode.languages["BoostersUnavailable"].getLanguage(options.getlanguage());
            return;
        }
        if (isWaiting || isEndGame)
            return;
        if (usedBooster)
        {
            boosterMessage.text = Share.languagemode.languages["OnlyOneBooster"].getLanguage(options.getlanguage());
            return;
        }
        // id indexes this array in the order health, strength, deadly, matching the three HUD
        // buttons.
        int[] counts = { player.HealthBooster, player.StrengthBooster, player.DeadlyBooster };
        if (counts[id] <= 0)
            return;
        if (id == 0) player.HealthBooster--;
        else if (id == 1) player.StrengthBooster--;
        else player.DeadlyBooster--;
        usedBooster = true;
        // The count is decremented and saved before the booster is applied to the player's stick.
        player.SavePlayerData();
        RefreshBoosters();
        playerStick.UseBooster(id, this);
    }

    void RefreshBoosters()
    {
        boosterCounts[0].text = "x" + player.HealthBooster;
        boosterCounts[1].text = "x" + player.StrengthBooster;
        boosterCounts[2].text = "x" + player.DeadlyBooster;
    }

    void UseHealthBooster() { UseBooster(0); }
    void UseStrengthBooster() { UseBooster(1); }
    void UseDeadlyBooster() { UseBooster(2); }

    void CloseTutorial()
    {
        tutorialPanel.SetActive(false);
        ShowInfo();
    }

    /// <summary>
    /// The choice is stored on GameOptions and then handled like a normal close.
    /// </summary>
    void DontShowAgain()
    {
        options.isOpenTut = false;
        CloseTutorial();
    }

    void ClickStart()
    {
        infoPanel.SetActive(false);
        isWaiting = false;
    }

    void ClickPause()
    {
        if (isWaiting || isEndGame)
            return;
        isWaiting = true;
        pausePanel.SetActive(true);
    }

    void ClickResume()
    {
        pausePanel.SetActive(false);
        isWaiting = false;
    }

    void ClickRestart()
    {
        LoadScene("Gameplay");
    }

    void ClickNextLevel()
    {
        // Advancing the index before the reload makes Start load the next map.
        data.OpenMapIndex++;
        LoadScene("Gameplay");
    }

    void ClickToLevels()
    {
        data.StartLoadID = 1;
        LoadScene("Menu");
    }

    void ClickMainMenu()
    {
        // StartLoadID becomes 2 after endless, 3 after versus and 0 after a level; ClickToLevels
        // sets 1 instead.
        data.StartLoadID = data.loadMode == 1 ? 2 : data.loadMode == 2 ? 3 : 0;
        LoadScene("Menu");
    }

    void LoadScene(string name)
    {
        // Resets the time scale so the next scene starts at normal speed whatever was left set;
        // the fade waits 0.5 seconds of real time.
        Time.timeScale = 1;
        AutoFade.LoadLevel(name, 0.5f, 0, Color.clear);
    }
}
