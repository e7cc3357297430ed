/*
 * Keeps the game's toggles and its chosen language index, and Awake resets every toggle to true.
 * The language comes from the oplanguage preference, or from the device language when that
 * preference is unset. getlanguage repeats that lookup if it is called before Awake, so early
 * callers still get a value. Start keeps the first instance across scenes and destroys duplicates.
 */
using UnityEngine;

public class GameOptions : MonoBehaviour
{

    public bool isOnParticle;
    public bool isOnSound;
    public bool isOnMusic;
    public bool isLeftJoyStick;
    public bool isOpenTut;
    private int language;
    private bool isinitlanguage = false;
    
    public static GameOptions instance;

    void Awake()
    {
        isOnParticle = true;
        isOnSound = true;
        isOnMusic = true;
        isLeftJoyStick = true;
        isOpenTut = true;
        initlanguage();
    }
    private void initlanguage() {

        // -1 marks that no preference was saved. Only Russian maps to 3; every other system
        // language, including those tested separately, maps to 0.
        language = PlayerPrefs.GetInt("oplanguage", -1);
        if (language == -1)
        {
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                language = 0;
            }
            else if (Application.systemLanguage == SystemLanguage.Korean)
            {
                language = 0;
            }
            else if (Application.systemLanguage == SystemLanguage.Russian)
            {
                language = 3;
            }
            else if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                language = 0;
            }
            else
            {
                language = 0;
            }
        }
        // Set here so that getlanguage skips its own lookup afterwards.
        isinitlanguage = true;
    }
    /// <summary>
    /// Changes only the in-memory value; nothing here writes oplanguage back to PlayerPrefs.
    /// </summary>
    public void setlanguage(int lang) {
        language = lang;
    }
    public int getlanguage() {
        // Covers callers such as GameData's Awake that run before this object's Awake, since Unity
        // does not fix the order of Awake calls across objects.
        if (!isinitlanguage)
        {
            language = PlayerPrefs.GetInt("oplanguage", -1);
            if (language == -1)
            {
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    language = 0;
                }
                else if (Application.systemLanguage == SystemLanguage.Korean)
                {
                    language = 0;
                }
                else if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    language = 3;
                }
                else if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    language = 0;
                }
                else
                {
                    language = 0;
                }
            }
            isinitlanguage = true;
        }
        return this.language;
    }
    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
}
