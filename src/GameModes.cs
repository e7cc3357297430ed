/*
 * Holds one mode's ordered map list, its Mode value and a localized display name. The constructor
 * casts the numeric id coming from the map data to Mode. It then asks SetGameMode for the name in
 * the language that GameOptions reports.
 */
using System;
using System.Collections.Generic;
using static modelplugin.Share;
using UnityEngine;
using SimpleJSON;

public class GameModes
{
    public List<MapData> listMap;
    public String modeName;
    public Mode currMode;

    /// <summary>
    /// Declared order matters. GameData creates modes by array index and that index is cast here,
    /// so inserting or reordering members changes which JSON block each member describes.
    /// </summary>
    public enum Mode
    {
        Classic,
        Advanced,
        Ninja,
        Law,
        Dead,
        Ninja2,
        Law2,
        Spiked,
        Giant,
        Boxing,
        Vikings
    }

    public GameModes(List<MapData> listMap, int id, GameOptions options)
    {
        this.listMap = listMap;
        // There is no range check, so an id past 10 still casts to an unnamed Mode value.
        this.currMode = (Mode)id;
        SetGameMode(id, options);
    }

    public void SetGameMode(int id, GameOptions options)
    {
        // Each case translates a fixed key through languagemode.languages using the current
        // language index, so options must not be null. An id outside 0 to 10 matches no case and
        // leaves modeName unchanged, which is null for a new instance.
        switch (id)
        {
            //classic
            case 0:
                modeName = languagemode.languages["CLASSIC STICK"].getLanguage(options.getlanguage());
                break;
            //Advanced
            case 1:
                modeName = languagemode.languages["ADVANCED STICK"].getLanguage(options.getlanguage());
                break;
            //ninja
            case 2:
                modeName = languagemode.languages["STICK OF NINJA"].getLanguage(options.getlanguage());
                break;
            //law
            case 3:
                modeName = languagemode.languages["STICK OF LAW"].getLanguage(options.getlanguage());
                break;
            //dead
            case 4:
                modeName = languagemode.languages["STICK OF DEAD"].getLanguage(options.getlanguage());
                break;
            //ninja 2
            case 5:
                modeName = languagemode.languages["STICK OF NINJA 2"].getLanguage(options.getlanguage());
                break;
            //law 2
            case 6:
                modeName = languagemode.languages["STICK OF LAW 2"].getLanguage(options.getlanguage());
                break;
            //spike
            case 7:
                modeName = languagemode.languages["SPIKED STICK"].getLanguage(options.getlanguage());
                break;
            //giant
            case 8:
                modeName = languagemode.languages["STICK OF GIANT"].getLanguage(options.getlanguage());
                break;
            //boxing
            case 9:
                modeName = languagemode.languages["STICK BOXING"].getLanguage(options.getlanguage());
                break;
            //vikings
            case 10:
                modeName = languagemode.languages["VIKING STICK"].getLanguage(options.getlanguage());
                break;
        }
    }
}
