/*
 * Fills the gameplay scene's fixed UI labels with localized strings once, when the scene starts.
 * Start finds the GameOptions object for the current language, then assigns each public Text field
 * the translation of a key from Share.languagemode.languages. The labels fall into groups: the
 * info panel, the pause panel, the endless-mode panel, the tutorial, and the time and kills
 * captions.
 */
using UnityEngine;
using UnityEngine.UI;
using modelplugin;
public class GameplaySceneTextLuanguage : MonoBehaviour {
    private GameOptions options;
    public Text tolevelsinfo,startinfo,nextlevelinfo,restarinfo;
    public Text titlepause,tolevelspause,resumepause,restartpause,mainmenupause;
    public Text mainmenuendless, retryendless, titletutorial,dontshowagain;
    public Text timeui, killsui;
	// Use this for initialization
	void Start () {
        // Every lookup below reads the language from this one GameOptions object, so one must
        // exist in the scene before Start runs.
        options = FindObjectOfType<GameOptions>();
        tolevelsinfo.text = Share.languagemode.languages["TO LEVELS"].getLanguage(options.getlanguage());
        startinfo.text = Share.languagemode.languages["START"].getLanguage(options.getlanguage());
        nextlevelinfo.text = Share.languagemode.languages["NEXT LEVEL"].getLanguage(options.getlanguage());
        restarinfo.text = Share.languagemode.languages["RESTART"].getLanguage(options.getlanguage());

        titlepause.text = Share.languagemode.languages["PAUSE"].getLanguage(options.getlanguage());
        // The same keys serve more than one panel, so "TO LEVELS", "RESTART" and "MAIN MENU" show
        // identical text wherever they appear.
        tolevelspause.text = Share.languagemode.languages["TO LEVELS"].getLanguage(options.getlanguage());
        resumepause.text = Share.languagemode.languages["RESUME"].getLanguage(options.getlanguage());
        restartpause.text = Share.languagemode.languages["RESTART"].getLanguage(options.getlanguage());
        mainmenupause.text = Share.languagemode.languages["MAIN MENU"].getLanguage(options.getlanguage());

        mainmenuendless.text = Share.languagemode.languages["MAIN MENU"].getLanguage(options.getlanguage());
        retryendless.text = Share.languagemode.languages["RETRY"].getLanguage(options.getlanguage());

        titletutorial.text = Share.languagemode.languages["Tutor"].getLanguage(options.getlanguage());
        dontshowagain.text = Share.languagemode.languages["DON'T SHOW AGAIN"].getLanguage(options.getlanguage());

        // Only the captions are set here. Text is assigned nowhere else in this class, so labels
        // keep the language that was active at scene start.
        timeui.text = Share.languagemode.languages["Time:"].getLanguage(options.getlanguage());
        killsui.text = Share.languagemode.languages["Kills:"].getLanguage(options.getlanguage());
    }
	
	// Update is called once per frame
	void Update () {
	
	}  
}
