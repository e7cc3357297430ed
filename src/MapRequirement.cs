/*
 * Describes one star requirement of a map by a numeric id and a threshold value. The constructor
 * builds a localized display name once, using the language set in GameOptions at that moment, and
 * CheckAchie later tests a finished run against the same id and value.
 */
using UnityEngine;
using modelplugin;
public class MapRequirement{

    public int id;
    public int value;
    public string ReqName;
    private GameOptions options;

    public MapRequirement(int id,int value,GameOptions op)
    {
        this.id = id;
        this.value = value;
        this.options = op;
        SetName();
    }

    private void SetName()
    {
        // Ids outside 0 to 5 match no case and leave ReqName null.
        switch (id)
        {
            case 0:
                ReqName = Share.languagemode.languages["KillThemAll"].getLanguage(options.getlanguage());
                break;
            case 1:
                ReqName = Share.languagemode.languages["NoBoosters"].getLanguage(options.getlanguage());
                break;
            case 2:
                // No space follows the number, so a value of 50 yields "> 50" directly followed by
                // the translated text.
                ReqName = "> "+value+ Share.languagemode.languages["HealthLeft"].getLanguage(options.getlanguage());
                break;
            case 3:
                ReqName = Share.languagemode.languages["Complete in"].getLanguage(options.getlanguage()) + value + " "+Share.languagemode.languages["NSeconds"].getLanguage(options.getlanguage());
                break;
            case 4:
                ReqName = Share.languagemode.languages["Hold on"].getLanguage(options.getlanguage()) + value + " " + Share.languagemode.languages["NSeconds"].getLanguage(options.getlanguage());
                break;
            case 5:
                ReqName = Share.languagemode.languages["killnor"].getLanguage(options.getlanguage()) + " " + value+ " "+Share.languagemode.languages["enemies"].getLanguage(options.getlanguage());
                break;
        }
    }

    /// <summary>
    /// Returns true when the run meets the requirement; unknown ids fall through to false.
    /// </summary>
    public bool CheckAchie( StickMan player, int timeRun, int Kills)
    {
        switch (id)
        {
            case 0:
                if (player.isAlive == true)
                    return true;
                break;
            case 1:
                if (player.isBoosted == false)
                    return true;
                break;
            case 2:
                // Health is compared as a float percentage. 60 of 100 health gives 60, which
                // passes a value of 50, but an exact tie fails.
                if (player.currentHealth * 100f / player.maxHealth > value)
                    return true;
                break;
            case 3:
                // Completion time must be strictly under value, while the hold-on time and the
                // kill count only need to reach it.
                if (timeRun < value)
                    return true;
                break;
            case 4:
                if (timeRun >= value)
                    return true;
                break;
            case 5:
                if (Kills >= value)
                    return true;
                break;
        }
        return false;
    }
}
