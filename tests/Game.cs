using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example host on a fresh engine and an empty folder of saved data.</summary>
public class Game : IDisposable
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "stickfight-" + Guid.NewGuid().ToString("N"));

    public Game()
    {
        Debug.output = _ => { };
        Example.Host.Start(Dir);
    }

    /// <summary>The program closed and started again on the same saved data.</summary>
    public void Restart()
    {
        PlayerPrefs.Save();
        Example.Host.Start(Dir);
    }

    public List<string> Do(params string[] commands)
    {
        return commands.SelectMany(Example.Host.Execute).ToList();
    }

    /// <summary>The fight MenuGame would open: a level (mode, map), endless (loadMode 1) or versus (loadMode 2).</summary>
    public GameplayControl Fight(int loadMode, int mode = 0, int map = 0, bool tutorial = false)
    {
        GameData data = Get<GameData>();
        data.loadMode = loadMode;
        data.OpenModeIndex = mode;
        data.OpenMapIndex = map;
        Get<GameOptions>().isOpenTut = tutorial;
        AutoFade.LoadLevel("Gameplay", 0.5f, 0, Color.clear);
        Do("wait 0.6");
        return GameplayControl.instance;
    }

    public StickMan Fighter(int n)
    {
        return GameplayControl.instance.fighters[n];
    }

    public int Count(string name)
    {
        return Engine.Objects().Count(o => o.name == name && o.activeInHierarchy);
    }

    public GameObject Find(string path)
    {
        return Engine.FindPath(path, false);
    }

    /// <summary>The text of the active label or Text at path, or null.</summary>
    public string Text(string path)
    {
        GameObject go = Find(path);
        if (go == null) return null;
        return go.GetComponent<UILabel>() != null ? go.GetComponent<UILabel>().text : go.GetComponent<UnityEngine.UI.Text>().text;
    }

    public bool Clickable(string path)
    {
        GameObject go = Find(path);
        return go != null && go.GetComponent<BoxCollider>().enabled;
    }

    public static T Get<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public void Dispose()
    {
        if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
    }
}
