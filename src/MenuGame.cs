/*
 * Drives the main menu scene by turning panels on and off: one GameObject is activated and the
 * others are deactivated, and each panel's labels are filled by walking fixed child indices. Start
 * finds the shared GameData, Player and GameOptions objects and opens the panel named by
 * data.StartLoadID. Menu choices write into GameData (OpenModeIndex, OpenMapIndex, loadMode and
 * the versus setup), save the player, then load the "Gameplay" scene with a fade. Mode purchases,
 * booster purchases and daily rewards change Player directly and then call SavePlayerData. Option
 * toggles write to GameOptions.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class MenuGame : MonoBehaviour 
{	
	public GoogleAnalyticsV3 googleanalytics;
	public GameObject StartMenu;
	public GameObject GameModeChooser;
	public GameObject LevelChooser;
	public GameObject OnePlayerSelect;
	public GameObject TwoPlayerSelect;
	public GameObject OptionsSelect;
	public GameObject BoosterSelect;
	public GameObject ExitSelect;
	public GameObject GiftRed;
	public GameObject DailyReward;
	public GameObject TwoPlayersVersus;
	/// <summary>
	/// Gold paid by CollectReward for daily streak counts 1 to 5, indexed by count minus one, so
	/// count 1 pays 100 and count 5 pays 2000.
	/// </summary>
	private float[] REWARD = {100, 250, 500, 1000, 2000};
	
	private GameObject scrView;
	private UICenterOnChild centerChild;
	
	private GameData data;
	private Player player;
	private GameOptions options;
	
	/// <summary>
	/// Static, so it survives reloads of the menu scene within one run of the app; once Gift sets
	/// it, callStartMenu keeps the red gift marker hidden.
	/// </summary>
	private static bool isclickgriftdaily=false;

	public GameObject GameModeItem, LevelItem;
	public Sprite[] spr;
	
	/// <summary>
	/// The drag and spring callbacks are hooked here so the mode carousel auto-centres between
	/// drags. The panel switch comes last because every panel opener reads data, player or options
	/// found above.
	/// </summary>
	void Start()
	{	
		data = FindObjectOfType<GameData>();
		player = FindObjectOfType<Player>();
		options = FindObjectOfType<GameOptions>();
	
		// The carousel's scroll view is the chooser's first child, and the grid carrying
		// UICenterOnChild is the scroll view's first child; LoadGameMode builds its items under
		// that same grid.
		scrView = GameModeChooser.transform.GetChild(0).gameObject;
		scrView.GetComponent<UIScrollView>().onDragStarted += StartDrag;
		scrView.GetComponent<UIScrollView>().onDragFinished += DoneDrag;
		centerChild = scrView.transform.GetChild(0).GetComponent<UICenterOnChild>();
		centerChild.GetComponent<UICenterOnChild>().onFinished += DoneSpring;
		
		SwitchScreenByID(data.StartLoadID);
	}
	
	/// <summary>
	/// Ids 0 to 3 open the start menu, the level list for data.OpenModeIndex, the one-player panel
	/// or the versus panel; any other id opens nothing. StartLoadID is reset to 0 afterwards, so a
	/// later load of this scene falls back to the start menu unless something sets it again.
	/// </summary>
	void SwitchScreenByID(int id)
	{
		switch(id)
		{
		case 0:
			callStartMenu();
			break;
		case 1:
			callLevelChooserFromID(data.OpenModeIndex);
			break;
		case 2:
			OnePlayer();
			break;
		case 3:
			TwoPlayers();
			break;
		}
		data.StartLoadID = 0;
	}
	
	/// <summary>
	/// Besides showing the start panel, this runs the daily reward check, writes the current gold,
	/// and shows the badge under child 6 only while AdManager's numbercalladsunity count is below
	/// 10.
	/// </summary>
	void callStartMenu()
	{
		StartMenu.SetActive(true);
		GameModeChooser.SetActive(false);
		LevelChooser.SetActive(false);
		OnePlayerSelect.SetActive(false);
		TwoPlayerSelect.SetActive(false);
		OptionsSelect.SetActive(false);
		BoosterSelect.SetActive(false);
		ExitSelect.SetActive(false);
		TwoPlayersVersus.SetActive(false);
		
		if(isclickgriftdaily == false)
		{
			GiftRed.SetActive(true);
		}
		else
		{
			GiftRed.SetActive(false);
		}
		
		CheckLoadReward();
		
		// Child 5 of StartMenu holds the gold counter; child 1 of the same node is the "+ gold"
		// popup used by CollectReward.
		StartMenu.transform.GetChild(5).GetChild(0).GetComponent<UILabel>().text = player.gold.ToString();
		
		if(FindObjectOfType<AdManager>().numbercalladsunity < 10)
		{
			StartMenu.transform.GetChild(6).GetChild(0).GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			StartMenu.transform.GetChild(6).GetChild(0).GetChild(0).gameObject.SetActive(false);
		}
		
		googleanalytics.LogScreen("Start Menu");
		
	}
	
	/// <summary>
	/// Shows the one-player panel and fills its current-level and endless-best labels through
	/// SetLabel.
	/// </summary>
	void OnePlayer()
	{
		StartMenu.SetActive(false);
		GameModeChooser.SetActive(false);
		LevelChooser.SetActive(false);
		OnePlayerSelect.SetActive(true);
		TwoPlayerSelect.SetActive(false);
		OptionsSelect.SetActive(false);
		BoosterSelect.SetActive(false);
		ExitSelect.SetActive(false);
			
		SetLabel();
	}

	/// <summary>
	/// The versus setup lives in TwoPlayersVersus while TwoPlayerSelect stays hidden; SetLabelTwo
	/// then loads or creates the two fighters and draws every selector.
	/// </summary>
	void TwoPlayers()
	{
		StartMenu.SetActive(false);
		GameModeChooser.SetActive(false);
		LevelChooser.SetActive(false);
		OnePlayerSelect.SetActive(false);
		TwoPlayerSelect.SetActive(false);
		TwoPlayersVersus.SetActive(true);
		OptionsSelect.SetActive(false);
		BoosterSelect.SetActive(false);
		ExitSelect.SetActive(false);
			
		SetLabelTwo();
	}
	
	void Options()
	{
		StartMenu.SetActive(false);
		GameModeChooser.SetActive(false);
		LevelChooser.SetActive(false);
		OnePlayerSelect.SetActive(false);
		TwoPlayerSelect.SetActive(false);
		OptionsSelect.SetActive(true);
		BoosterSelect.SetActive(false);
		ExitSelect.SetActive(false);
			
		showOption();
		
		googleanalytics.LogScreen("Options");
	}
	
	/// <summary>
	/// The marker is cleared before the ad is shown, so a second tap still shows an ad but the
	/// marker stays hidden for the rest of the session.
	/// </summary>
	public void Gift()
	{
		isclickgriftdaily=true;
		GiftRed.SetActive(false);
		AdManager.Instance.ShowAd (string.Empty);
		googleanalytics.LogScreen("Gift");
	}
	
	void Booster()
	{
		StartMenu.SetActive(false);
		GameModeChooser.SetActive(false);
		LevelChooser.SetActive(false);
		OnePlayerSelect.SetActive(false);
		TwoPlayerSelect.SetActive(false);
		OptionsSelect.SetActive(false);
		BoosterSelect.SetActive(true);
		ExitSelect.SetActive(false);
		
		ShowBoosterPanel();
		
		googleanalytics.LogScreen("Booster");
	}
	
	void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
	
	public void ShareGames()
	{
		Application.OpenURL("https://www.facebook.com/SampleGamePage/");
	}
	
	/// <summary>
	/// Only overlays the exit confirmation; the panel underneath stays active, and cancelExit just
	/// hides the overlay again.
	/// </summary>
	void Exit()
	{
		ExitSelect.SetActive(true);
	}
	
	void callGameModeChooser()
	{
		StartMenu.SetActive(false);
		GameModeChooser.SetActive(true);
		LevelChooser.SetActive(false);
		OnePlayerSelect.SetActive(false);
		TwoPlayerSelect.SetActive(false);
		OptionsSelect.SetActive(false);
		BoosterSelect.SetActive(false);
		ExitSelect.SetActive(false);
		LoadGameMode();
	}

	/// <summary>
	/// Set by callLevelChooser when a locked mode is tapped, and read by ConfirmBuy, which relies
	/// on the buy popup having been opened through that path.
	/// </summary>
	private GameModeItem choosingMode;
	
	/// <summary>
	/// An item in state 1 with enough gold opens the buy popup (child 1 of GameModeChooser) and
	/// remembers the item. State 0 opens the mode's level list. Any other state, or state 1 with
	/// too little gold, does nothing.
	/// </summary>
	void callLevelChooser(GameObject clickedItem)
	{
		if(clickedItem.GetComponent<GameModeItem>().state == 1 && 
		   player.gold >= clickedItem.GetComponent<GameModeItem>().price )
		{
			choosingMode = clickedItem.GetComponent<GameModeItem>();
			GameModeChooser.transform.GetChild(1).gameObject.SetActive(true);
		}
		else
			if(clickedItem.GetComponent<GameModeItem>().state == 0)
		{
			StartMenu.SetActive(false);
			GameModeChooser.SetActive(false);
			LevelChooser.SetActive(true);
			OnePlayerSelect.SetActive(false);
			TwoPlayerSelect.SetActive(false);
			OptionsSelect.SetActive(false);
			BoosterSelect.SetActive(false);
			ExitSelect.SetActive(false);
			LoadLevels(clickedItem.GetComponent<GameModeItem>().index);
		}
	}
	
	/// <summary>
	/// Used when returning from gameplay, so the level list reopens for the mode stored in
	/// data.OpenModeIndex without going through the carousel.
	/// </summary>
	void callLevelChooserFromID(int index)
	{
		StartMenu.SetActive(false);
		GameModeChooser.SetActive(false);
		LevelChooser.SetActive(true);
		OnePlayerSelect.SetActive(false);
		TwoPlayerSelect.SetActive(false);
		OptionsSelect.SetActive(false);
		BoosterSelect.SetActive(false);
		ExitSelect.SetActive(false);
		LoadLevels(index);	
	}
	
	/// <summary>
	/// The newest entry of player.mapStar is treated as current progress; it is split on ':' and
	/// fields 3 and 4 give the mode and map indices. For "a:b:c:2:4" the label reads mode 2's name,
	/// the localised LEVEL text and 5, because the map index is shown one-based. With no entries,
	/// both labels keep whatever text they had.
	/// </summary>
	void SetLabel()
	{
		UILabel Level = OnePlayerSelect.transform.GetChild(0).GetChild(0).GetComponent<UILabel>();
		UILabel Best = OnePlayerSelect.transform.GetChild(2).GetChild(0).GetComponent<UILabel>();
		if(player.mapStar.Count <= 0) return;
		string currMap = player.mapStar[player.mapStar.Count-1];
		int CurrentModeIndex = int.Parse(currMap.Split(':')[3]);
		int CurrentMapIndex = int.Parse(currMap.Split(':')[4]);
		// SetGameMode runs first so modeName is filled for the current language before it is read.
		data.GameMode[CurrentModeIndex].SetGameMode(CurrentModeIndex,options);
		Level.text = data.GameMode[CurrentModeIndex].modeName + " " + modelplugin.Share.languagemode.languages["LEVEL "].getLanguage(options.getlanguage()) +(CurrentMapIndex + 1);
		Best.text = "(" + modelplugin.Share.languagemode.languages["Best:"].getLanguage(options.getlanguage()) + " " + player.BestEndless + ")";
	}
	
	/// <summary>
	/// With no progress recorded, this starts mode 0, map 0; otherwise it resumes the mode and map
	/// parsed from the last mapStar entry, the same way SetLabel reads them.
	/// </summary>
	void ClickContinue()
	{
		if(player.mapStar.Count == 0) {
			LoadGamePlay(0,0);
		}
		else{
			string currMap = player.mapStar[player.mapStar.Count-1];
			int CurrentModeIndex = int.Parse(currMap.Split(':')[3]);
			int CurrentMapIndex = int.Parse(currMap.Split(':')[4]);
			LoadGamePlay(CurrentModeIndex,CurrentMapIndex);
		}
	}
	
	void CickSelectLevel()
	{
		callGameModeChooser();
	}
	
	void ClickEndless()
	{
		LoadEndless();
	}
	
	/// <summary>
	/// Working copies for the versus setup; the arrow handlers edit them, and LoadVersus stores
	/// them back into GameData.
	/// </summary>
	StickManDesc player1;
	StickManDesc player2;
	#region TWO PLAYER =================================================
	/// <summary>
	/// Booster prices in gold, also shown on the buy buttons by showCost.
	/// </summary>
	const float HEALTH = 500;
	const float STRENGTH = 500;
	const float DEADLY = 1000;
	
	/// <summary>
	/// Keys into the language table; each array is indexed by a selector value plus one, so a value
	/// of -1 maps to the first entry.
	/// </summary>
	string[] CostumeNameDes = {
		"Simple:",
		"Angry:", 
		"Cop:", 
		"Thief:", 
		"Viking:", 
		"Ninja:",
	};
	string[] WeaponNameDes = {
		"None:",
		"Stick:",
		"Pistol:",
		"Sword:",
		"Baton:",
		"Dagger:",
		"Boxing:",
		"Axe:",
		"Hammer:",
		"Nunchunks:",
	};
	
	string[] ArenaNameDes = {
		"Origin:",
		"SideSpikes:",
		"TopBotSpikes:",
		"FullSpikes:",
		"Boxing:",
	};
	/// <summary>
	/// Display names indexed by options.getlanguage().
	/// </summary>
	string[] LaguageLabel = {
		"English",
		"Japanese",
		"Korean",
		"Russian",
		"Vietnamese",
		};
	int mapType = -1;//-1:normal, 0: side spike, 1: top bot spike, 2: full spikes, 3: boxing
	/// <summary>
	/// Reuses the fighters kept in GameData from the last versus match when both exist; otherwise
	/// it builds two defaults with the given spawn positions. mapType is rebuilt from GameData:
	/// boxing gives 3, and any other mode gives mapSpike minus one, the inverse of what LoadVersus
	/// stores.
	/// </summary>
	void SetLabelTwo()
	{
		if(data.Player1 == null || data.Player2 == null)
		{
			player1 = new StickManDesc(0,"PLAYER 1",1,-1,100,-1,0,new Vector2(-25,-7),-1,-1,0,string.Empty,false);
			player2 = new StickManDesc(0,"PLAYER 2",1,-1,100,-1,0,new Vector2(25,-5),-1,-1,0,string.Empty,false);
		}
		else
		{
			player1 = data.Player1;
			player2 = data.Player2;
		}
		
		if(data.VersusMapMode == GameModes.Mode.Boxing)
			mapType = 3;
		else
			mapType = data.mapSpike -1;
		RefreshData();
	}
	void ClickContinueTwo()
	{
	}
	void CickSelectLevelTwo()
	{
	}
	void ClickEndlessTwo()
	{
	}
	
	/// <summary>
	/// Children 0 to 6 under the versus panel's first child are, in order, costume, left weapon and
	/// right weapon for player 1, the same three for player 2, and then the arena. In boxing, every
	/// fighter row shows the boxing weapon name or the first costume name and is locked, while the
	/// arena row stays live. Otherwise each label is picked by value plus one; for example, a
	/// leftHand value of 2 reads WeaponNameDes[3].
	/// </summary>
	void RefreshData()
	{
		Transform C1 = TwoPlayersVersus.transform.GetChild(0).GetChild(0).transform.GetChild(0);
		Transform LW1 = TwoPlayersVersus.transform.GetChild(0).GetChild(1).transform.GetChild(0);
		Transform RW1 = TwoPlayersVersus.transform.GetChild(0).GetChild(2).transform.GetChild(0);
		Transform C2 = TwoPlayersVersus.transform.GetChild(0).GetChild(3).transform.GetChild(0);
		Transform LW2 = TwoPlayersVersus.transform.GetChild(0).GetChild(4).transform.GetChild(0);
		Transform RW2 = TwoPlayersVersus.transform.GetChild(0).GetChild(5).transform.GetChild(0);
		Transform AR = TwoPlayersVersus.transform.GetChild(0).GetChild(6).transform.GetChild(0);
		
		Debug.Log("m: " + mapType);
		
		if(mapType == 3)//BOXING
		{
			SetSlideData(LW1,modelplugin.Share.languagemode.languages[WeaponNameDes[6]].getLanguage(options.getlanguage())
				,5,8,false);
			
			SetSlideData(LW2,modelplugin.Share.languagemode.languages[WeaponNameDes[6]].getLanguage(options.getlanguage())
				,5,8,false);
			
			SetSlideData(RW1,modelplugin.Share.languagemode.languages[WeaponNameDes[6]].getLanguage(options.getlanguage())
				,5,8,false);
			
			SetSlideData(RW2,modelplugin.Share.languagemode.languages[WeaponNameDes[6]].getLanguage(options.getlanguage())
				,5,8,false);
			
			SetSlideData(C1,modelplugin.Share.languagemode.languages[CostumeNameDes[0]].getLanguage(options.getlanguage())
				,-1,4,false);
			
			SetSlideData(C2,modelplugin.Share.languagemode.languages[CostumeNameDes[0]].getLanguage(options.getlanguage())
				,-1,4,false);
		}
		else
		{
			SetSlideData(LW1,modelplugin.Share.languagemode.languages[WeaponNameDes[(int)player1.leftHand+1]].getLanguage(options.getlanguage())
				,(int)player1.leftHand,8,false);
			
			SetSlideData(LW2,modelplugin.Share.languagemode.languages[WeaponNameDes[(int)player2.leftHand+1]].getLanguage(options.getlanguage())
				,(int)player2.leftHand,8,false);
			
			SetSlideData(RW1,modelplugin.Share.languagemode.languages[WeaponNameDes[(int)player1.rightHand+1]].getLanguage(options.getlanguage())
				,(int)player1.rightHand,8,false);
			
			SetSlideData(RW2,modelplugin.Share.languagemode.languages[WeaponNameDes[(int)player2.rightHand+1]].getLanguage(options.getlanguage())
				,(int)player2.rightHand,8,false);
			
			SetSlideData(C1,modelplugin.Share.languagemode.languages[CostumeNameDes[player1.costume+1]].getLanguage(options.getlanguage())
				,player1.costume,4,false);
			
			SetSlideData(C2,modelplugin.Share.languagemode.languages[CostumeNameDes[player2.costume+1]].getLanguage(options.getlanguage())
				,player2.costume,4,false);
		}
		
		// The arena row uses max 3, so its forward arrow greys at boxing and its back arrow greys
		// at -1, the normal arena.
		SetSlideData(AR,modelplugin.Share.languagemode.languages[ArenaNameDes[mapType+1]].getLanguage(options.getlanguage())
			,mapType,3,true);
	}
	
	/// <summary>
	/// Child 0 is the forward arrow, greyed and made unclickable when value equals max; child 1 is
	/// the back arrow, locked when value is -1. While mapType is 3, any non-arena row gets both
	/// arrows locked, whatever value and max are passed.
	/// </summary>
	void SetSlideData(Transform Slide , string name,int value,int max,bool isArena)
	{
		if(mapType == 3 && isArena == false)//only boxing weapon
		{
			Slide.GetComponent<UILabel>().text = name;
			Slide.GetChild(0).GetComponent<UILabel>().color = UnityEngine.Color.grey;
			Slide.GetChild(0).GetComponent<BoxCollider>().enabled 
				= false ;
			Slide.GetChild(1).GetComponent<UILabel>().color = UnityEngine.Color.grey;
			Slide.GetChild(1).GetComponent<BoxCollider>().enabled 
				= false ;
			return;
		}
		
		Slide.GetComponent<UILabel>().text = name;
		Slide.GetChild(0).GetComponent<UILabel>().color = value == max? 
			UnityEngine.Color.grey :
			UnityEngine.Color.white;
		Slide.GetChild(0).GetComponent<BoxCollider>().enabled 
			= value == max ? false : true;
		
		Slide.GetChild(1).GetComponent<UILabel>().color = value == -1? 
			UnityEngine.Color.grey :
			UnityEngine.Color.white;
		Slide.GetChild(1).GetComponent<BoxCollider>().enabled 
			= value == -1 ? false : true;
	}
	//for player1
	void DownStick1()
	{
		// Each arrow handler clamps its value to the range SetSlideData greys at (costume -1 to 4,
		// weapons between Unarmed and Nunchuck) and then redraws every row.
		if(player1.costume > -1)
			player1.costume--;
		RefreshData();
	}
	void UpStick1()
	{
		if(player1.costume < 4)
			player1.costume++;
		RefreshData();
	}
	void DownLeft1()
	{
		if(player1.leftHand > BaseWeapon.WeaponType.Unarmed)
			player1.leftHand -= 1;
		RefreshData();
	}
	void UpLeft1()
	{
		if(player1.leftHand < BaseWeapon.WeaponType.Nunchuck)
			player1.leftHand += 1;
		RefreshData();
	}
	void DownRight1()
	{
		if(player1.rightHand > BaseWeapon.WeaponType.Unarmed)
			player1.rightHand -= 1;
		RefreshData();
	}
	void UpRight1()
	{
		if(player1.rightHand < BaseWeapon.WeaponType.Nunchuck)
			player1.rightHand += 1;
		RefreshData();
	}
	//for player2
	void DownStick2()
	{
		if(player2.costume > -1)
			player2.costume--;
		RefreshData();
	}
	void UpStick2()
	{
		if(player2.costume < 4)
			player2.costume++;
		RefreshData();
	}
	void DownLeft2()
	{
		if(player2.leftHand > BaseWeapon.WeaponType.Unarmed)
			player2.leftHand -= 1;
		RefreshData();
	}
	void UpLeft2()
	{
		if(player2.leftHand < BaseWeapon.WeaponType.Nunchuck)
			player2.leftHand += 1;
		RefreshData();
	}
	void DownRight2()
	{
		if(player2.rightHand > BaseWeapon.WeaponType.Unarmed)
			player2.rightHand -= 1;
		RefreshData();
	}
	void UpRight2()
	{
		if(player2.rightHand < BaseWeapon.WeaponType.Nunchuck)
			player2.rightHand += 1;
		RefreshData();
	}
	//for map
	void DownArena()
	{
		// The arena range is -1 (normal) to 3 (boxing); stepping into or out of 3 locks or unlocks
		// all fighter rows on the next redraw.
		if(mapType > -1)
			mapType-=1;
		RefreshData();
	}
	void UpArena()
	{
		if(mapType < 3)
			mapType+=1;
		RefreshData();
	}
	#endregion
	
	#region OPTIONS ====================================================
	/// <summary>
	/// Snapshot of the options taken each time showOption runs; callresetoptions restores it to
	/// undo changes made while the panel was open.
	/// </summary>
	bool defaultparticle = false;
	bool defaultsound = false;
	bool defaultmusic = false;
	bool defaultjoystick = false;
	int defaultlanguage = 0;
	/// <summary>
	/// Each setter both writes its option and redraws its row, so re-applying the current values
	/// just refreshes the rows. ShowLanguage then repeats that pass in the active language.
	/// </summary>
	void showOption()
	{
		if(options.isOnParticle)
		{
			ParticlesOn();
		}
		else
		{
			ParticlesOff();
		}
		defaultparticle = options.isOnParticle;
		
		if(options.isOnSound)
		{
			SoundsOn();
		}
		else
		{
			SoundsOff();
		}
		defaultsound = options.isOnSound;
		
		if(options.isOnMusic)
		{
			MusicOn();
		}
		else
		{
			MusicOff();
		}
		defaultmusic = options.isOnMusic;
		
		if(options.isLeftJoyStick)
		{
			JoystickLeft();
		}
		else
		{
			JoystickRight();
		}
		defaultjoystick = options.isLeftJoyStick;
		
		defaultlanguage = options.getlanguage();
		ShowLanguage();
		
	}
	
	/// <summary>
	/// The language is restored before showOption runs, so the rows are redrawn in the restored
	/// language.
	/// </summary>
	public void callresetoptions()
	{
		options.isOnParticle = defaultparticle;
		options.isOnSound = defaultsound;
		options.isOnMusic = defaultmusic;
		options.isLeftJoyStick = defaultjoystick;
		options.setlanguage(defaultlanguage);
		showOption();
	}
	
	/// <summary>
	/// Child indices 3 to 6 are the particle, sound, music and joystick rows. Child 0 of the value
	/// label is greyed and disabled while the option is on, and child 1 while it is off, so only
	/// the button that changes the state can be pressed. The joystick row (6) keeps its label
	/// colour because left/right is not an on/off state.
	/// </summary>
	void CallVisualState(bool isOn, string text, int child)
	{
		GameObject obj = OptionsSelect.transform.GetChild(0).GetChild(child).GetChild(0).gameObject;
		obj.GetComponent<UILabel>().text = text;
		if(child!=6)
		{
			obj.GetComponent<UILabel>().color = isOn ? Color.green : Color.red;
		}
		
		obj.transform.GetChild(0).GetComponent<UILabel>().color = isOn ? Color.grey:Color.white;
		obj.transform.GetChild(0).GetComponent<BoxCollider>().enabled = !isOn;
		obj.transform.GetChild(1).GetComponent<UILabel>().color = isOn ? Color.white: Color.grey;;
		obj.transform.GetChild(1).GetComponent<BoxCollider>().enabled = isOn;
	}	
	
	void ParticlesOn()
	{
		options.isOnParticle = true;
		CallVisualState(true,modelplugin.Share.languagemode.languages["On"].getLanguage(options.getlanguage()),3);
	}
	
	void ParticlesOff()
	{
		options.isOnParticle = false;
		CallVisualState(false,modelplugin.Share.languagemode.languages["Off"].getLanguage(options.getlanguage()),3);
	}
	
	void SoundsOn()
	{
		options.isOnSound = true;
		CallVisualState(true,modelplugin.Share.languagemode.languages["On"].getLanguage(options.getlanguage()),4);
	}
	
	void SoundsOff()
	{
		options.isOnSound = false;
		CallVisualState(false,modelplugin.Share.languagemode.languages["Off"].getLanguage(options.getlanguage()),4);
	}
	
	void MusicOn()
	{
		options.isOnMusic = true;
		CallVisualState(true,modelplugin.Share.languagemode.languages["On"].getLanguage(options.getlanguage()),5);
	}
	
	void MusicOff()
	{
		options.isOnMusic = false;
		CallVisualState(false,modelplugin.Share.languagemode.languages["Off"].getLanguage(options.getlanguage()),5);
	}
	
	void JoystickLeft()
	{
		options.isLeftJoyStick = true;
		CallVisualState(true,modelplugin.Share.languagemode.languages["Left"].getLanguage(options.getlanguage()),6);
	}
	
	void JoystickRight()
	{
		options.isLeftJoyStick = false;
		CallVisualState(false,modelplugin.Share.languagemode.languages["Right"].getLanguage(options.getlanguage()),6);
	}

	/// <summary>
	/// The language arrows lock at 3 for child 0 and at 0 for child 1. The choice is written to
	/// PlayerPrefs under "oplanguage" and the scene texts are refreshed. Each option row is then
	/// redrawn so its On/Off/Left/Right text uses the new language, and data.callloadmap runs last.
	/// </summary>
	void ShowLanguage()
	{
		GameObject obj = OptionsSelect.transform.GetChild(0).GetChild(7).GetChild(0).gameObject;
		obj.GetComponent<UILabel>().text = LaguageLabel[options.getlanguage()];
		obj.transform.GetChild(0).GetComponent<UILabel>().color = options.getlanguage() == 3 ? Color.grey:Color.white;
		obj.transform.GetChild(0).GetComponent<BoxCollider>().enabled = options.getlanguage()==3 ? false : true;
		obj.transform.GetChild(1).GetComponent<UILabel>().color = options.getlanguage() == 0? Color.grey:Color.white;;
		obj.transform.GetChild(1).GetComponent<BoxCollider>().enabled = options.getlanguage()==0 ? false :true;
		PlayerPrefs.SetInt("oplanguage",options.getlanguage());
		
		FindObjectOfType<MenuSceneTextLanguage>().refreshtextlanguage();
		
		if(options.isOnParticle)
		{
			ParticlesOn();
		}
		else
		{
			ParticlesOff();
		}
		if(options.isOnSound)
		{
			SoundsOn();
		}
		else
		{
			SoundsOff();
		}
		if(options.isOnMusic)
		{
			MusicOn();
		}
		else
		{
			MusicOff();
		}
		if(options.isLeftJoyStick)
		{
			JoystickLeft();
		}
		else
		{
			JoystickRight();
		}
		
		data.callloadmap();
	}
	/// <summary>
	/// Here the language only changes from 0 to 3, and PrevLang only changes it from 3 to 0; any
	/// other value is left as it is before the redraw.
	/// </summary>
	void NextLang()
	{
		if(options.getlanguage() == 0) 
			options.setlanguage(3);
		ShowLanguage();
	}
	void PrevLang()
	{
		if(options.getlanguage() == 3) 
			options.setlanguage(0);
		ShowLanguage();
	}
	/// <summary>
	/// Sets particles, sound and music on and the joystick to left, each setter redrawing its row;
	/// the snapshot taken by showOption is not changed.
	/// </summary>
	void Reset()
	{
		ParticlesOn();
		SoundsOn();
		MusicOn();
		JoystickLeft();
	}
	#endregion
	
	#region BOOSTER ====================================================
	/// <summary>
	/// Child 1 of the panel shows the gold; children 3, 4 and 5 are the health, strength and deadly
	/// booster rows.
	/// </summary>
	void ShowBoosterPanel()
	{
		BoosterSelect.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = player.gold + "";
		showCost(3,HEALTH);
		showCost(4,STRENGTH);
		showCost(5,DEADLY);
	}
	/// <summary>
	/// A row's buy button is fully opaque and clickable when the gold covers value; otherwise it is
	/// drawn at half alpha with its collider off. The row also shows the owned count as "x" plus
	/// the count, and the price, for example 500 for health. A child other than 3 to 5 shows "x0".
	/// </summary>
	void showCost(int child,float value)
	{
		if(player.gold >= value)
		{
			BoosterSelect.transform.GetChild(0).GetChild(child).GetChild(0).GetComponent<UISprite>().color = new Color(1,1,1,1);
			BoosterSelect.transform.GetChild(0).GetChild(child).GetChild(0).GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			BoosterSelect.transform.GetChild(0).GetChild(child).GetChild(0).GetComponent<UISprite>().color = new Color(1,1,1,0.5f);
			BoosterSelect.transform.GetChild(0).GetChild(child).GetChild(0).GetComponent<BoxCollider>().enabled = false;
		}
		
		int countbooster = 0;
		switch (child)
		{
		case 3:
			countbooster = player.HealthBooster;
			break;
		case 4:
			countbooster = player.StrengthBooster;
			break;
		case 5:
			countbooster = player.DeadlyBooster;
			break;
		}
		
		BoosterSelect.transform.GetChild(0).GetChild(child).GetChild(1).GetComponent<UILabel>().text = "x" + countbooster;
		BoosterSelect.transform.GetChild(0).GetChild(child).GetChild(3).GetChild(0).GetChild(0).GetComponent<UILabel>().text = value + "";
	}
	/// <summary>
	/// After a purchase, all three rows are redrawn because the lower gold can disable the others,
	/// and the save runs whether or not anything was bought. For example, buying health with 1200
	/// gold leaves 700, so deadly (1000) greys while strength (500) stays live.
	/// </summary>
	void buyHealth()
	{
		if(player.gold >= HEALTH)
		{
			player.gold-=HEALTH;
			player.HealthBooster++;
			BoosterSelect.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = player.gold + "";
			showCost(3,HEALTH);
			showCost(4,STRENGTH);
			showCost(5,DEADLY);
		}
		player.SavePlayerData();
	}
	void buyStrength()
	{
		if(player.gold >= STRENGTH)
		{
			player.gold-=STRENGTH;
			player.StrengthBooster++;
			BoosterSelect.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = player.gold + "";
			showCost(3,HEALTH);
			showCost(4,STRENGTH);
			showCost(5,DEADLY);
		}
		player.SavePlayerData();
	}
	void buyDeadly()
	{
		if(player.gold >= DEADLY)
		{
			player.gold-=DEADLY;
			player.DeadlyBooster++;
			BoosterSelect.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = player.gold + "";
			showCost(3,HEALTH);
			showCost(4,STRENGTH);
			showCost(5,DEADLY);
		}
		player.SavePlayerData();
	}
	#endregion
	
	#region EXIT=====================================================
	void confirmExit()
	{
		Application.Quit();
	}
	
	void cancelExit()
	{
		ExitSelect.SetActive(false);
	}
	#endregion
	
	#region REWARD =================================================
	/// <summary>
	/// player.RewardDay holds "day:month:year:count". When today is later than the stored date, the
	/// count advances (wrapping 5 to 1), today's date is stored with the new count, and the reward
	/// panel opens. On the stored day, or if the stored date is later, nothing happens. A stored
	/// count of 5 therefore gives count 1 and the 100-gold entry next time; the gold itself is only
	/// paid by CollectReward.
	/// </summary>
	void CheckLoadReward()
	{
		int day = int.Parse(player.RewardDay.Split(':')[0]);
		int month = int.Parse(player.RewardDay.Split(':')[1]);
		int year = int.Parse(player.RewardDay.Split(':')[2]);
		int day_count = int.Parse(player.RewardDay.Split(':')[3]);
		DateTime Reward = new DateTime(year,month,day);
		if(DateTime.Today > Reward)
		{	
			if(DateTime.Today.Day == day ) 
				if(DateTime.Today.Month == month) 
					if(DateTime.Today.Year == year) return;
			if(day_count == 5) day_count= 1;
			else day_count++;
			// Writing today's date here is what keeps the panel from reopening on later visits to
			// the start menu on the same day.
			player.RewardDay = DateTime.Today.Day + ":" + DateTime.Today.Month + ":" + 
				DateTime.Today.Year + ":" + day_count;
			ShowReward(day_count);
		}
	}
	/// <summary>
	/// index is the 1-based streak count; its slot under the panel's first child is made fully
	/// opaque.
	/// </summary>
	void ShowReward(int index)
	{
		DailyReward.transform.GetChild(0).GetChild(index-1).GetComponent<UISprite>().color = new Color(1,1,1,1);
		DailyReward.SetActive(true);
	}
	/// <summary>
	/// Delays the start-menu gold label update by 0.55 s after CollectReward starts the add-gold
	/// animation, so the number changes after the popup appears.
	/// </summary>
	System.Collections.IEnumerator updatecoin()
	{
		yield return new WaitForSeconds(0.55f);
		StartMenu.transform.GetChild(5).GetChild(0).GetComponent<UILabel>().text = player.gold.ToString();
	}
	/// <summary>
	/// Reads the count CheckLoadReward just stored, dims that day's slot to alpha 125/255 (about
	/// 0.49), adds REWARD[count-1] gold and saves. For a count of 3, the player gains 500 and the
	/// popup shows "+ 500".
	/// </summary>
	void CollectReward()
	{
		int day_count = int.Parse(player.RewardDay.Split(':')[3]);
		DailyReward.transform.GetChild(0).GetChild(day_count-1).GetComponent<UISprite>().color = 
			new Color(1,1,1,125f/255);
		player.gold += REWARD[day_count-1];
		player.SavePlayerData();
		DailyReward.SetActive(false);
		GameObject obj = StartMenu.transform.GetChild(5).GetChild(1).gameObject;
		obj.transform.GetChild(0).GetComponent<UILabel>().text = "+ " + REWARD[day_count-1];
		obj.SetActive(true);
		obj.GetComponent<Animator>().Play("anicalladdgold");
		StartCoroutine(updatecoin());
		googleanalytics.LogScreen("CollectReward");
	}
	#endregion
	
	/// <summary>
	/// Rebuilds the carousel from scratch each time: the old items are destroyed, then an item is
	/// created for each GameMode entry whose mode appears in the switch, using that mode's sprite.
	/// SetGameMode runs before each item so modeName is current.
	/// </summary>
	void LoadGameMode()
	{
		GameModeChooser.transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text = player.gold.ToString();
	
		Transform grid = GameModeChooser.transform.GetChild(0).GetChild(0);
		
		RemoveChilds(grid);
		
		for(int i = 0; i< data.GameMode.Length;i++)
		{
			switch(data.GameMode[i].currMode)
			{
			case GameModes.Mode.Classic:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[0],data.GameMode[i].modeName,grid,gameObject);
				break;
			case GameModes.Mode.Advanced:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[1],data.GameMode[i].modeName,grid,gameObject);
				break;
			case GameModes.Mode.Law:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[2],data.GameMode[i].modeName,grid,gameObject);
				break;
			case GameModes.Mode.Law2:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[3],data.GameMode[i].modeName,grid,gameObject);
				break;
			case GameModes.Mode.Ninja:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[4],data.GameMode[i].modeName,grid,gameObject);
				break;
			case GameModes.Mode.Ninja2:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[5],data.GameMode[i].modeName,grid,gameObject);
				break;
			case GameModes.Mode.Dead:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[6],data.GameMode[i].modeName,grid,gameObject);
				break;
			case GameModes.Mode.Giant:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[7],data.GameMode[i].modeName,grid,gameObject);
				break;
			case GameModes.Mode.Boxing:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[8],data.GameMode[i].modeName,grid,gameObject);
				break;
			case GameModes.Mode.Spiked:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[9],data.GameMode[i].modeName,grid,gameObject);
				break;
			case GameModes.Mode.Vikings:
				data.GameMode[i].SetGameMode(i,options);
				CreateGameModeItem(i,spr[10],data.GameMode[i].modeName,grid,gameObject);
				break;
			}
		}
		// Destroy only takes effect at the end of the frame, so centring waits 0.1 s, until the
		// old items no longer count among the grid's children.
		Invoke("CenterOnChildItem",0.1f);
	}
	
	void CenterOnChildItem()
	{
		// This centres on the last opened mode, or on the first when none was opened (-1 from
		// endless or versus).
		centerChild.CenterOn(centerChild.transform.GetChild(Mathf.Max(data.OpenModeIndex,0)));
	}

	/// <summary>
	/// Items are spaced 512 units apart along x by mode index. setItem receives the lock state from
	/// player.CheckMode and the scroll view (parent.parent), and setModeStar receives the mode's
	/// map list and the player.
	/// </summary>
	void CreateGameModeItem(int index , Sprite spr, string modeName,Transform parent,GameObject script)
	{
		GameObject mIt = (GameObject)Instantiate(GameModeItem);
		mIt.transform.parent = parent;
		mIt.transform.localScale = Vector3.one;
		mIt.transform.localPosition = new Vector3(index*512,0,0);
		mIt.GetComponent<GameModeItem>().setItem(index,spr,modeName,script,player.CheckMode(index),	parent.parent);
		mIt.GetComponent<GameModeItem>().setModeStar(data.GameMode[index].listMap,player);
	}
	
	/// <summary>
	/// Stores index as data.OpenModeIndex so that returning from gameplay can reopen this list,
	/// sets the title from the mode, then lays out one item per map in rows of five. Positions are
	/// x = (j%5 - 2)*200 and y = (1 - j/5)*150 with integer division, so map 7 sits at (0, 0) and
	/// map 0 at (-400, 150).
	/// </summary>
	void LoadLevels(int index)
	{
		data.OpenModeIndex = index;
		List<MapData> mapList = data.GameMode[index].listMap;
		RemoveChilds(LevelChooser.transform.GetChild(0).transform.GetChild(1));
		switch(data.GameMode[index].currMode)
		{
		case GameModes.Mode.Classic:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["CLASSIC STICK"].getLanguage(options.getlanguage());
			break;
		case GameModes.Mode.Advanced:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["ADVANCED STICK"].getLanguage(options.getlanguage());
			break;
		case GameModes.Mode.Law:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["STICK OF LAW"].getLanguage(options.getlanguage());
			break;
		case GameModes.Mode.Law2:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["STICK OF LAW 2"].getLanguage(options.getlanguage());
			break;
		case GameModes.Mode.Ninja:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["STICK OF NINJA"].getLanguage(options.getlanguage());
			break;
		case GameModes.Mode.Ninja2:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["STICK OF NINJA 2"].getLanguage(options.getlanguage());
			break;
		case GameModes.Mode.Dead:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["STICK OF DEAD"].getLanguage(options.getlanguage());
			break;
		case GameModes.Mode.Giant:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["STICK OF GIANT"].getLanguage(options.getlanguage());
			break;
		case GameModes.Mode.Boxing:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["STICK BOXING"].getLanguage(options.getlanguage());
			break;
		case GameModes.Mode.Spiked:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["SPIKED STICK"].getLanguage(options.getlanguage());
			break;
		case GameModes.Mode.Vikings:
			LevelChooser.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = modelplugin.Share.languagemode.languages["VIKING STICK"].getLanguage(options.getlanguage());
			break;
		}
			
		for(int j = 0;j< mapList.Count;j++)
		{
			GameObject mIt = (GameObject)Instantiate(LevelItem);
			mIt.transform.parent = LevelChooser.transform.GetChild(0).transform.GetChild(1);
			mIt.transform.localScale = Vector3.one;
			float x = (j%5 - 2)*200;
			float y = (1-j/5)*150;
			mIt.transform.localPosition = new Vector3(x,y,0);
			Debug.Log("zzz" + mapList[j].mapID + ":" + player.CheckStarMap(mapList[j].mapID));
			mIt.GetComponent<LevelItem>().setItem(index,j,gameObject,player.CheckStarMap(mapList[j].mapID));
		}
	}
	
	/// <summary>
	/// The gold is checked again before charging. On success, the mode is unlocked by recording its
	/// first map through BuyNewMode, and the item redraws with state 0. Either way, the player is
	/// saved and the popup closes.
	/// </summary>
	void ConfirmBuy()
	{
		if(player.gold >= choosingMode.price)
		{
			player.gold -= choosingMode.price;
			GameModeChooser.transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text = player.gold.ToString();
			player.BuyNewMode(	data.GameMode[choosingMode.index].listMap[0].mapID, 
				choosingMode.index,0);
			choosingMode.ResetItem(0);
		
		}
		player.SavePlayerData();
		CloseBuy();
	}
	
	void CloseBuy()
	{
		GameModeChooser.transform.GetChild(1).gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Iterates from the last child down; the early return on zero children gives the same result
	/// as the loop not running.
	/// </summary>
	void RemoveChilds(Transform grid)
	{
		if(grid.childCount == 0) return;
		for(int i = grid.childCount-1;i>=0;i--)
		{
			Destroy(grid.GetChild(i).gameObject);
		}
	}
	/// <summary>
	/// Reached from a LevelItem tap; loadMode 0 marks a normal level, with the mode and map taken
	/// from the tapped item.
	/// </summary>
	void LoadGamePlay(GameObject clickedItem)
	{
		Debug.Log(clickedItem.GetComponent<LevelItem>().mapIndex + ":::" + clickedItem.GetComponent<LevelItem>().modeIndex);
		data.OpenModeIndex = clickedItem.GetComponent<LevelItem>().modeIndex;
		data.OpenMapIndex = clickedItem.GetComponent<LevelItem>().mapIndex;
		data.loadMode = 0;
		player.SavePlayerData();
		AutoFade.LoadLevel("Gameplay",0.5f,0,Color.clear);
	}
	
	void LoadGamePlay(int modeIndex , int mapIndex)
	{
		data.OpenModeIndex = modeIndex;
		data.OpenMapIndex = mapIndex;
		data.loadMode = 0;
		player.SavePlayerData();
		AutoFade.LoadLevel("Gameplay",0.5f,0,Color.clear);
	}
	
	/// <summary>
	/// loadMode 1 with both indices set to -1; CenterOnChildItem clamps that -1 to 0 when the menu
	/// comes back.
	/// </summary>
	void LoadEndless()
	{
		data.OpenModeIndex = -1;
		data.OpenMapIndex = -1;
		data.loadMode = 1;
		player.SavePlayerData();
		AutoFade.LoadLevel("Gameplay",0.5f,0,Color.clear);
	}
	/// <summary>
	/// Sets loadMode 2. Boxing forces boxing weapons in both hands, costume -1 and spawn points at
	/// x -20 and 20, and records Boxing as the map mode. Any other arena records Classic with
	/// mapSpike = mapType + 1, so the normal arena stores 0. Costume 1 gets a separate four-colour
	/// set per fighter, and any other costume gets one colour repeated. The edited fighters go back
	/// into GameData, where SetLabelTwo picks them up next time.
	/// </summary>
	void LoadVersus()
	{
		data.OpenModeIndex = -1;
		data.OpenMapIndex = -1;
		data.loadMode = 2;
		if(mapType == 3)
		{
			player1.leftHand = BaseWeapon.WeaponType.Boxing;
			player1.rightHand = BaseWeapon.WeaponType.Boxing;
			player1.costume = -1;
			player1.spawnPosition = new Vector2(-20	,-7);
			player2.leftHand = BaseWeapon.WeaponType.Boxing;
			player2.rightHand = BaseWeapon.WeaponType.Boxing;
			player2.costume = -1;
			player2.spawnPosition = new Vector2(20,-7);
			data.VersusMapMode = GameModes.Mode.Boxing;
		}
		else
		{
			data.VersusMapMode = GameModes.Mode.Classic;
			data.mapSpike = mapType + 1;
		}
		if(player1.costume == 1)
			player1.setColor("96af96","324b78","969696","404040");
		else
			player1.setColor("96af96","96af96","96af96","96af96");
		if(player2.costume == 1)
			player2.setColor("7d96af","324b78","969696","404040");
		else
			player2.setColor("7d96af","7d96af","7d96af","7d96af");
		
		data.Player1 = player1;
		data.Player2 = player2;
		player.SavePlayerData();
		AutoFade.LoadLevel("Gameplay",0.5f,0,Color.clear);
	} 
	
	
	/// <summary>
	/// Turns off centring so it does not pull against the user's drag.
	/// </summary>
	public void StartDrag()
	{
		centerChild.enabled = false;
	}
	
	/// <summary>
	/// Re-enables centring and centres on the first item whose first child is scaled above 0.75 on
	/// x; if no item matches, the carousel stays where it stopped.
	/// </summary>
	public void DoneDrag()
	{
		centerChild.enabled = true;
		for(int i = 0;i<centerChild.transform.childCount;i++)
		{
			if(centerChild.transform.GetChild(i).GetChild(0).localScale.x > 0.75f)
			{
				centerChild.CenterOn(scrView.transform.GetChild(0).GetChild(i));
				return;
			}
		}
	}
	
	/// <summary>
	/// Centring is switched off again once the spring settles, so it stays idle until the next drag
	/// ends.
	/// </summary>
	public void DoneSpring()
	{
		centerChild.enabled = false;
	}
}
