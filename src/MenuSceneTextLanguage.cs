/*
 * Fills the menu scene's UILabels with translated text. On Start it finds the GameOptions object
 * and calls refreshtextlanguage. That method pairs each label with a fixed lookup key and sets the
 * label's text from Share.languagemode.languages for the language that options currently report.
 * The method is public, so it can run again to re-translate the labels after the language setting
 * changes.
 */
using UnityEngine;
using modelplugin;

public class MenuSceneTextLanguage : MonoBehaviour
{
	/// <summary>
	/// Found in Start. refreshtextlanguage reads the language from it on every lookup, so the
	/// method must not run before Start has assigned it.
	/// </summary>
	private	GameOptions	options;
	/// <summary>
	/// Every label that refreshtextlanguage writes must be assigned in the Inspector. A missing one
	/// stops the method at its line and leaves every later label untranslated.
	/// </summary>
	public UILabel oneplayer,twoplayers, booster,
		dialogcomfirmunlockmode,titlebosster, clickonicontobuy, 
		descboosterhead, descboosterstrength, descboosterdeadly,
		costhead, coststrength, costdeadly;
	/// <summary>
	/// Labels on the two-player versus setup screen.
	/// </summary>
	public UILabel title2playervesus, p1stickmanname, p1weaponleft, p1weaponright, p2stickmanname,
		p2weaponleft, p2weaponright, areaname;
	/// <summary>
	/// Labels on the one-player mode screen.
	/// </summary>
	public UILabel title1playermode, continue1playermode, selectlevel1playermode, endless1playermode;
	/// <summary>
	/// Labels on the options screen.
	/// </summary>
	public	UILabel	titleoption, particeloptions, particeltypeoptions, soundoptions, soundtypeoption,
		musicoptions, musictypeoption, joysticksadeoption, joysticksadetypeoption, languageoption, languagetypeoption;
	/// <summary>
	/// Labels on the exit confirmation dialog.
	/// </summary>
	public	UILabel	titlecomfirmexit, contentcomfirmexit, cancelcomfirmexit;
	/// <summary>
	/// Labels on the daily reward panel, one per reward day plus its collect button.
	/// </summary>
	public UILabel titledailyreward,    day1,day2,day3,day4,day5,    collect;
	void Start ()
	{
		// Takes the first active GameOptions in the scene. If there is none, options stays null
		// and the refresh below fails on its first line.
		options	=FindObjectOfType<GameOptions>();
		refreshtextlanguage() 	;
	}

	/// <summary>
	/// Each line indexes the shared language table with a literal key, then asks that entry for the
	/// text in the current language. If a label's wording needs a new key, the key string here must
	/// match the key in that table.
	/// </summary>
	public void	refreshtextlanguage()
	{

		oneplayer 			.text	=Share.languagemode.languages["1 PLAYER"].getLanguage(options.getlanguage());
		twoplayers 			.text	=Share.languagemode.languages["2 PLAYER"].getLanguage(options.getlanguage());
		// The BOOSTERS key is used twice: once for the menu button and again for the booster
		// dialog title.
		booster 				.text	=Share.languagemode.languages["BOOSTERS"].getLanguage(options.getlanguage());
		dialogcomfirmunlockmode	.text	=Share.languagemode.languages["UnlockDesc"].getLanguage(options.getlanguage());
		titlebosster			.text	=Share.languagemode.languages["BOOSTERS"].getLanguage(options.getlanguage());
		clickonicontobuy		.text	=Share.languagemode.languages["Boosters Desc"].getLanguage(options.getlanguage());
		descboosterhead		.text	=Share.languagemode.languages["Health Booster Desc"].getLanguage(options.getlanguage());
		descboosterstrength	.text	=Share.languagemode.languages["Strength Booster Desc"].getLanguage(options.getlanguage());
		descboosterdeadly		.text	=Share.languagemode.languages["Kill Booster Desc"].getLanguage(options.getlanguage());
		// The same "Cost:" key fills all three cost labels, one per booster.
		costhead				.text	=Share.languagemode.languages["Cost:"].getLanguage(options.getlanguage());
		coststrength			.text	=Share.languagemode.languages["Cost:"].getLanguage(options.getlanguage());
		costdeadly				.text	=Share.languagemode.languages["Cost:"].getLanguage(options.getlanguage());
		title2playervesus		.text	=Share.languagemode.languages["VERSUS"].getLanguage(options.getlanguage());
		p1stickmanname			.text	=Share.languagemode.languages["P1 Stickman:"].getLanguage(options.getlanguage());
		p1weaponleft			.text	=Share.languagemode.languages["P1 Left Arm:"].getLanguage(options.getlanguage());
		p1weaponright			.text	=Share.languagemode.languages["P1 Right Arm:"].getLanguage(options.getlanguage());
		p2stickmanname			.text	=Share.languagemode.languages["P2 Stickman:"].getLanguage(options.getlanguage());
		p2weaponleft			.text	=Share.languagemode.languages["P2 Left Arm:"].getLanguage(options.getlanguage());
		p2weaponright			.text	=Share.languagemode.languages["P2 Right Arm:"].getLanguage(options.getlanguage());
		areaname				.text	=Share.languagemode.languages["Arena:"].getLanguage(options.getlanguage());
		// The one-player mode title reuses the key of the main menu button.
		title1playermode		.text	=Share.languagemode.languages["1 PLAYER"].getLanguage(options.getlanguage());
		continue1playermode		.text	=Share.languagemode.languages["CONTINUE"].getLanguage(options.getlanguage());
		selectlevel1playermode	.text	=Share.languagemode.languages["SELECT LEVEL"].getLanguage(options.getlanguage());
		endless1playermode		.text	=Share.languagemode.languages["ENDLESS MODE"].getLanguage(options.getlanguage());
		titleoption				.text	=Share.languagemode.languages["OPTIONS"].getLanguage(options.getlanguage());
		particeloptions			.text	=Share.languagemode.languages["Particles:"].getLanguage(options.getlanguage());

		// The type labels next to particles, sounds, music, joystick side and language are not
		// written here, so their text is left as it is.
		soundoptions			.text	=Share.languagemode.languages["Sounds:"].getLanguage(options.getlanguage());
		musicoptions			.text	=Share.languagemode.languages["Music:"].getLanguage(options.getlanguage());
		joysticksadeoption		.text	=Share.languagemode.languages["Joystick Side:"].getLanguage(options.getlanguage());
		languageoption			.text	=Share.languagemode.languages["Language:"].getLanguage(options.getlanguage());
		titlecomfirmexit		.text	=Share.languagemode.languages["Exit Game"].getLanguage(options.getlanguage());
		contentcomfirmexit		.text	=Share.languagemode.languages["ExitDesc"].getLanguage(options.getlanguage());
		cancelcomfirmexit		.text	=Share.languagemode.languages["CANCEL"].getLanguage(options.getlanguage());
		titledailyreward		.text	=Share.languagemode.languages["DAILY REWARD"].getLanguage(options.getlanguage());
		// Each of the five reward days has its own key.
		day1					.text	=Share.languagemode.languages["1001 day"].getLanguage(options.getlanguage());
		day2					.text	=Share.languagemode.languages["2502 day"].getLanguage(options.getlanguage());
		day3					.text	=Share.languagemode.languages["5003 day"].getLanguage(options.getlanguage());
		day4					.text	=Share.languagemode.languages["10004 day"].getLanguage(options.getlanguage());
		day5					.text	=Share.languagemode.languages["20005 day"].getLanguage(options.getlanguage());
		collect					.text	=Share.languagemode.languages["COLLECT"].getLanguage(options.getlanguage());
	}
	
	void Update ()
	{
		
	}
}
