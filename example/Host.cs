/*
 * Drives the game from text commands. Main starts the engine on the menu, then reads lines from
 * standard input until "quit", end of input or Engine.QuitRequested, and saves PlayerPrefs on the
 * way out. Execute parses one line and dispatches it to Show, Click, Drag, Move or Hit, then runs
 * one engine frame so the effect is visible to the next command. Show prints object paths in the
 * same form that click, drag and hit accept. The fighter parts of hit reach into
 * GameplayControl.instance when a fight is loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The game's start: registers the two scenes, loads the menu, and runs one frame after each
    /// typed command (show, click, drag, move, move2, hit, wait, quit).
    /// </summary>
    public static class Host
    {
        public static void Main(string[] args)
        {
            // Seeding from the tick count makes each run differ; callers that need repeatable runs
            // call Start with a fixed seed.
            Start(Application.persistentDataPath, Environment.TickCount);
            string line;
            // "quit" is caught here before Execute, so Execute never sees it.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
                foreach (string output in Execute(line))
                    Console.WriteLine(output);
            // Saving after the loop keeps data written during the session.
            PlayerPrefs.Save();
        }

        /// <summary>A fresh engine with saved data in dataPath and Random seeded with seed, on the menu after its first frame.</summary>
        public static void Start(string dataPath, int seed = 0)
        {
            Engine.Reset(dataPath, seed);
            Engine.RegisterScene("Menu", MenuScene.Build);
            Engine.RegisterScene("Gameplay", GameplayScene.Build);
            Engine.LoadScene("Menu");
            Engine.Frame();
        }

        public static List<string> Execute(string line)
        {
            var output = new List<string>();
            // A null separator array splits on any whitespace, and RemoveEmptyEntries drops runs
            // of spaces, so "  click  UI/Hud " gives ["click", "UI/Hud"].
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return output;
            try
            {
                switch (words[0])
                {
                    case "show": Show(output); break;
                    case "click": Click(words[1], output); break;
                    case "drag": Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture), output); break;
                    case "move": Move("", words); break;
                    case "move2": Move("2", words); break;
                    case "hit": Hit(words[1], words[2], output); break;
                    // wait advances the engine by the given time itself and returns without the
                    // extra frame; an unknown command also returns without a frame.
                    case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return output;
                    default: output.Add("unknown command: " + words[0]); return output;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentOutOfRangeException)
            {
                output.Add("bad command: " + line);
            }
            Engine.Frame();
            return output;
        }

        /// <summary>
        /// Builds the path from the root down, for example "UI/Hud/Time".
        /// </summary>
        static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        /// <summary>
        /// Checks t first, then each ancestor, and returns the first T found, or null at the root.
        /// </summary>
        static T Nearest<T>(Transform t) where T : Component
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<T>() != null) return t.GetComponent<T>();
            return null;
        }

        /// <summary>
        /// An object counts as dim when it or any ancestor has a UISprite or UI2DSprite whose alpha
        /// is below 1.
        /// </summary>
        static bool Dim(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                if (t.GetComponent<UISprite>() != null && t.GetComponent<UISprite>().color.a < 1) return true;
                if (t.GetComponent<UI2DSprite>() != null && t.GetComponent<UI2DSprite>().color.a < 1) return true;
            }
            return false;
        }

        static void Show(List<string> output)
        {
            // Only active objects with a UILabel or a Text are listed, with UILabel read first.
            // Newlines are printed as \n, " [off]" marks a disabled nearest BoxCollider, and "
            // [dim]" follows Dim.
            foreach (GameObject go in Engine.Objects().Where(o => o.activeInHierarchy))
            {
                string text = go.GetComponent<UILabel>() != null ? go.GetComponent<UILabel>().text
                    : go.GetComponent<Text>() != null ? go.GetComponent<Text>().text : null;
                if (text == null) continue;
                BoxCollider box = Nearest<BoxCollider>(go.transform);
                output.Add(PathOf(go.transform) + " \"" + text.Replace("\n", "\\n") + "\""
                    + (box != null && !box.enabled ? " [off]" : "") + (Dim(go.transform) ? " [dim]" : ""));
            }
            GameplayControl control = GameplayControl.instance;
            // Fighter lines appear only while a GameplayControl instance exists; null entries in
            // fighters are skipped.
            if (control == null) return;
            output.Add("joystick at " + control.joystick.position);
            for (int i = 0; i < control.fighters.Count; i++)
            {
                StickMan s = control.fighters[i];
                if (s == null) continue;
                output.Add("fighter " + i + " " + s.StickName + " hp " + s.currentHealth + "/" + s.maxHealth + (s.isAlive ? " alive" : " dead")
                    + " at " + s.head.transform.position);
            }
        }

        static void Click(string path, List<string> output)
        {
            // A click needs the object to be active and to carry an enabled BoxCollider, which is
            // what Make.Button adds.
            GameObject go = Engine.FindPath(path, true);
            if (go == null)
                output.Add("no object " + path);
            else if (!go.activeInHierarchy || go.GetComponent<BoxCollider>() == null || !go.GetComponent<BoxCollider>().enabled)
                output.Add(path + " does not take clicks now");
            else
                go.SendMessage("OnClick");
        }

        static void Drag(string path, float dx, List<string> output)
        {
            GameObject go = Engine.FindPath(path, false);
            if (go == null || go.GetComponent<UIScrollView>() == null)
            {
                output.Add("no scroll view " + path);
                return;
            }
            // The press, drag and one frame run before the release, so the scroll view sees the
            // drag and the release in different frames.
            go.SendMessage("OnPress", true);
            go.SendMessage("OnDrag", new Vector2(dx, 0));
            Engine.Frame();
            go.SendMessage("OnPress", false);
        }

        static void Move(string player, string[] words)
        {
            // player is "" or "2", giving the axes that GameplayControl.FixedUpdate reads for the
            // first and second fighter; values stay set until the next move command.
            Input.SetAxis("Horizontal" + player, float.Parse(words[1], CultureInfo.InvariantCulture));
            Input.SetAxis("Vertical" + player, float.Parse(words[2], CultureInfo.InvariantCulture));
        }

        /// <summary>A path, N.Part for fighter N's part, or N.left / N.right for its weapons.</summary>
        static Collider ColliderOf(string name)
        {
            // "0.Head" selects fighter 0's direct child named Head, and "1.left" selects fighter
            // 1's left weapon collider. A name whose first part is not a number, or is not below
            // the fighter count, falls back to a path lookup.
            string[] parts = name.Split('.');
            if (parts.Length == 2 && int.TryParse(parts[0], out int n) && GameplayControl.instance != null && n < GameplayControl.instance.fighters.Count)
            {
                StickMan s = GameplayControl.instance.fighters[n];
                if (s == null) return null;
                if (parts[1] == "left" || parts[1] == "right")
                {
                    BaseWeapon w = parts[1] == "left" ? s.leftWpn : s.rightWpn;
                    return w == null ? null : w.collider;
                }
                // Only direct children of the fighter are searched, so objects nested deeper are
                // not found this way.
                for (int i = 0; i < s.transform.childCount; i++)
                    if (s.transform.GetChild(i).name == parts[1])
                        return s.transform.GetChild(i).GetComponent<Collider>();
                return null;
            }
            GameObject go = Engine.FindPath(name, false);
            return go == null ? null : go.GetComponent<Collider>();
        }

        static void Hit(string a, string b, List<string> output)
        {
            Collider ca = ColliderOf(a), cb = ColliderOf(b);
            if (ca == null || cb == null)
            {
                output.Add("no collider " + (ca == null ? a : b));
                return;
            }
            Vector3 pa = ca.transform.position, pb = cb.transform.position;
            Rigidbody body = ca.GetComponent<Rigidbody>();
            // A body at rest is pushed toward b at speed 20: with a at (0, 0, 0) and b at (3, 4,
            // 0), its velocity becomes (12, 16, 0). A body that is already moving keeps its
            // velocity.
            if (body != null && body.velocity.sqrMagnitude == 0)
                body.velocity = (pb - pa).normalized * 20f;
            // The contact is reported at the midpoint of the two positions.
            if (!Physics.Contact(ca, cb, (pa + pb) / 2))
                output.Add("no contact between " + a + " and " + b);
        }
    }
}
