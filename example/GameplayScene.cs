/*
 * Builds every object of the Gameplay scene in code, and is registered by Host as the "Gameplay"
 * scene builder. It creates a GameplayControl carrying a sound source and clips, a text-language
 * component, and a UI tree of HUD, info, tutorial, pause and endless panels. The panel buttons
 * send method names to GameplayControl. It also adds the music box, FPS counter, camera and three
 * arena spike sets. Last it builds the prefabs GameplayControl spawns from: the stick man, nine
 * weapons, blood, smoke and hit text. Make does the object building, and Engine.MakePrefab turns
 * the finished roots into prefabs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The Gameplay scene: GameplayControl with its prefabs and panels, texts, music, FPS, camera and spikes.</summary>
    static class GameplayScene
    {
        /// <summary>
        /// Parts and PartPositions are parallel: the part named Parts[i] is placed at local
        /// (PartPositions[i, 0], PartPositions[i, 1]), for example Head at (0, 8) and DownLegR at
        /// (1.5, -4). The head/spine/arm/leg assignments in StickManPrefab also rely on this order,
        /// so reorder both arrays together or not at all.
        /// </summary>
        static readonly string[] Parts = { "Head", "Spine1", "Spine2", "Spine3", "UpArmL", "UpArmR", "DownArmL", "DownArmR", "UpLegL", "UpLegR", "DownLegL", "DownLegR" };
        static readonly float[,] PartPositions = { { 0, 8 }, { 0, 5 }, { 0, 3 }, { 0, 1 }, { -2, 5 }, { 2, 5 }, { -4, 3 }, { 4, 3 }, { -1, -1 }, { 1, -1 }, { -1.5f, -4 }, { 1.5f, -4 } };

        public static void Build()
        {
            // g is both the GameplayControl holder and the target of every button below, so each
            // button's function name must match a GameplayControl method.
            GameObject g = Make.Obj("GameplayControl");
            GameplayControl control = g.AddComponent<GameplayControl>();
            control.soundSource = g.AddComponent<AudioSource>();
            // Each clip carries only a name and a length; the death clip is 0.5 and the others
            // 0.3.
            control.swordSound = Clip("Sword", 0.3f);
            control.punchSound = Clip("Punch", 0.3f);
            control.blockSound = Clip("Block", 0.3f);
            control.shootSound = Clip("Shoot", 0.3f);
            control.deathSound = Clip("Death", 0.5f);
            // t receives the caption labels, while control receives the labels it rewrites itself,
            // such as the time and kill values.
            GameplaySceneTextLuanguage t = Make.Obj("GameplaySceneTextLuanguage").AddComponent<GameplaySceneTextLuanguage>();
            GameObject ui = Make.Obj("UI");
            // The HUD is drawn over the arena, out of the fighters' reach.
            ui.transform.localPosition = new Vector3(0, 0, -100);

            GameObject hud = Make.Obj("Hud", ui);
            // The Time label holds the caption, and its child Value holds the number that
            // GameplayControl.Update writes each frame; Kills follows the same pattern.
            t.timeui = Make.Text(Make.Obj("Time", hud));
            control.timeValue = Make.Text(Make.Obj("Value", t.timeui.gameObject));
            t.killsui = Make.Text(Make.Obj("Kills", hud));
            control.killsValue = Make.Text(Make.Obj("Value", t.killsui.gameObject));
            // The pause button shows "II" and calls ClickPause, which does nothing while the fight
            // is waiting or over.
            Make.Text(Make.Button("Pause", hud, g, "ClickPause"), "II");
            string[] boosters = { "Health", "Strength", "Deadly" };
            control.boosterCounts = new Text[3];
            // Button i is named boosters[i] and calls "Use" + name + "Booster", for example
            // UseStrengthBooster for i = 1, which maps to UseBooster(1). boosterCounts[i] is its
            // Count child, so index i must keep matching the booster id that RefreshBoosters
            // writes.
            for (int i = 0; i < 3; i++)
                control.boosterCounts[i] = Make.Text(Make.Obj("Count", Make.Button(boosters[i], hud, g, "Use" + boosters[i] + "Booster")));
            control.boosterMessage = Make.Text(Make.Obj("Message", hud));
            // The joystick sits at local (-50, -25); GameplayControl.Start flips x to 50 when the
            // left-hand joystick option is off.
            control.joystick = Make.Obj("Joystick", ui, -50, -25).transform;

            control.infoPanel = Make.Obj("InfoPanel", ui);
            control.infoTitle = Make.Text(Make.Obj("Title", control.infoPanel));
            control.campaignText = Make.Text(Make.Obj("Campaign", control.infoPanel));
            control.goals = new Text[3];
            for (int i = 0; i < 3; i++)
            {
                // Each goal gets a Star child as its first child, which ShowGoals turns on or off
                // through GetChild(0).
                control.goals[i] = Make.Text(Make.Obj("Goal" + (i + 1), control.infoPanel));
                Make.Text(Make.Obj("Star", control.goals[i].gameObject), "*");
            }
            control.startButton = Make.Button("Start", control.infoPanel, g, "ClickStart");
            t.startinfo = Make.Text(control.startButton);
            control.nextLevelButton = Make.Button("NextLevel", control.infoPanel, g, "ClickNextLevel");
            t.nextlevelinfo = Make.Text(control.nextLevelButton);
            control.restartButton = Make.Button("Restart", control.infoPanel, g, "ClickRestart");
            t.restarinfo = Make.Text(control.restartButton);
            t.tolevelsinfo = Make.Text(Make.Button("ToLevels", control.infoPanel, g, "ClickToLevels"));

            // The tutorial panel is itself a button, so a click anywhere on it calls
            // CloseTutorial; DontShowAgain is a child button on top of it.
            control.tutorialPanel = Make.Button("TutorialPanel", ui, g, "CloseTutorial");
            t.titletutorial = Make.Text(control.tutorialPanel);
            t.dontshowagain = Make.Text(Make.Button("DontShowAgain", control.tutorialPanel, g, "DontShowAgain"));

            control.pausePanel = Make.Obj("PausePanel", ui);
            t.titlepause = Make.Text(Make.Obj("Title", control.pausePanel));
            t.resumepause = Make.Text(Make.Button("Resume", control.pausePanel, g, "ClickResume"));
            t.restartpause = Make.Text(Make.Button("Restart", control.pausePanel, g, "ClickRestart"));
            control.toLevelsPauseButton = Make.Button("ToLevels", control.pausePanel, g, "ClickToLevels");
            t.tolevelspause = Make.Text(control.toLevelsPauseButton);
            t.mainmenupause = Make.Text(Make.Button("MainMenu", control.pausePanel, g, "ClickMainMenu"));

            control.endlessPanel = Make.Obj("EndlessPanel", ui);
            control.endlessTitle = Make.Text(Make.Obj("Title", control.endlessPanel));
            t.mainmenuendless = Make.Text(Make.Button("MainMenu", control.endlessPanel, g, "ClickMainMenu"));
            // Retry reuses ClickRestart, which reloads the Gameplay scene.
            t.retryendless = Make.Text(Make.Button("Retry", control.endlessPanel, g, "ClickRestart"));

            GameObject music = Make.Obj("MusicBox");
            music.AddComponent<AudioSource>();
            // The music box gets three tracks, each with length 10.
            music.AddComponent<MusicBox>().track = new[] { Clip("Track1", 10), Clip("Track2", 10), Clip("Track3", 10) };
            Make.Obj("FPS").AddComponent<FPSComponent>();
            Make.Obj("Camera").AddComponent<DrawGridLine>();

            GameObject arena = Make.Obj("Arena");
            // The order side, top/bottom, full must stay, because GameplayControl turns on only
            // the set at index spike - 1.
            control.spikeSets = new[]
            {
                SpikeSet("SideSpikes", arena, true, false),
                SpikeSet("TopBottomSpikes", arena, false, true),
                SpikeSet("FullSpikes", arena, true, true)
            };

            control.stickManPrefab = StickManPrefab();
            // Index i holds the prefab built for the weapon type whose value is i; CreateStickMan
            // looks prefabs up by (int)desc.leftHand or (int)desc.rightHand.
            control.weaponPrefabs = new GameObject[9];
            for (int i = 0; i < 9; i++)
                control.weaponPrefabs[i] = WeaponPrefab((BaseWeapon.WeaponType)i);
            control.bloodP = Prefab(Make.Obj("Blood"));
            control.smokeP = Prefab(Make.Obj("Smoke"));
            GameObject text = Make.Obj("HitText");
            text.AddComponent<Text>();
            control.textPrefab = Prefab(text);
        }

        /// <summary>
        /// Makes a clip that carries only a name and a length.
        /// </summary>
        static AudioClip Clip(string name, float length)
        {
            return new AudioClip { name = name, length = length };
        }

        /// <summary>
        /// Marks go as a prefab and returns the same object, so builders can end with return
        /// Prefab(root).
        /// </summary>
        static GameObject Prefab(GameObject go)
        {
            Engine.MakePrefab(go);
            return go;
        }

        /// <summary>
        /// Sides add spikes at x = -60 and 60, and top/bottom add them at y = 35 and -35, so
        /// FullSpikes has all four.
        /// </summary>
        static GameObject SpikeSet(string name, GameObject arena, bool sides, bool topBottom)
        {
            GameObject set = Make.Obj(name, arena);
            if (sides)
            {
                AddSpike("Left", set, -60, 0);
                AddSpike("Right", set, 60, 0);
            }
            if (topBottom)
            {
                AddSpike("Top", set, 0, 35);
                AddSpike("Bottom", set, 0, -35);
            }
            return set;
        }

        /// <summary>
        /// Each spike gets a BoxCollider next to its Spike component.
        /// </summary>
        static void AddSpike(string name, GameObject set, float x, float y)
        {
            GameObject spike = Make.Obj(name, set, x, y);
            spike.AddComponent<Spike>();
            spike.AddComponent<BoxCollider>();
        }

        /// <summary>
        /// Adds one child per name, each with a Renderer, in the order given; StickManPrefab relies
        /// on this order for GetChild.
        /// </summary>
        static void Renderers(GameObject parent, params string[] names)
        {
            foreach (string name in names)
                Make.Obj(name, parent).AddComponent<Renderer>();
        }

        static GameObject StickManPrefab()
        {
            GameObject root = Make.Obj("StickMan");
            StickMan stick = root.AddComponent<StickMan>();
            StickManPart[] parts = new StickManPart[Parts.Length];
            for (int i = 0; i < Parts.Length; i++)
            {
                GameObject part = Make.Obj(Parts[i], root, PartPositions[i, 0], PartPositions[i, 1]);
                // All body parts share the "StickMan" tag.
                part.tag = "StickMan";
                parts[i] = part.AddComponent<StickManPart>();
                Rigidbody body = part.AddComponent<Rigidbody>();
                // The head (index 0) gets mass 10, every other part 5, and all parts get drag 10.
                body.mass = i == 0 ? 10 : 5;
                body.drag = 10;
                part.AddComponent<BoxCollider>();
                part.AddComponent<HingeJoint>();
                // Start, Body and End are added first and in this order, so Body is child 1 of
                // every part.
                Renderers(part, "Start", "Body", "End");
            }
            // Six costume children, Costume0 to Costume5, hang under the head and start inactive.
            GameObject costumes = Make.Obj("Costumes", parts[0].gameObject);
            for (int i = 0; i < 6; i++)
                Make.Obj("Costume" + i, costumes, 0, 0, false).AddComponent<Renderer>();
            stick.head = parts[0]; stick.spine1 = parts[1]; stick.spine2 = parts[2]; stick.spine3 = parts[3];
            stick.upArmL = parts[4]; stick.upArmR = parts[5]; stick.downArmL = parts[6]; stick.downArmR = parts[7];
            stick.upLegL = parts[8]; stick.upLegR = parts[9]; stick.downLegL = parts[10]; stick.downLegR = parts[11];
            // lifeMesh takes the Body child (index 1) of parts 4 to 7, which are UpArmL, UpArmR,
            // DownArmL and DownArmR.
            stick.lifeMesh = new GameObject[4];
            for (int i = 0; i < 4; i++)
                stick.lifeMesh[i] = parts[4 + i].transform.GetChild(1).gameObject;
            return Prefab(root);
        }

        static GameObject WeaponPrefab(BaseWeapon.WeaponType type)
        {
            // The weapon object is named after its type, for example "Pistol".
            GameObject root = Make.Obj(type.ToString());
            BaseWeapon weapon = root.AddComponent<BaseWeapon>();
            weapon.type = type;
            root.AddComponent<Rigidbody>().drag = 10;
            // This collider is the one Host's hit command finds for "N.left" and "N.right".
            weapon.collider = root.AddComponent<BoxCollider>();
            Renderers(root, "Body");
            // Only the pistol gets extra children: Grip, an inactive Bullet whose ComplexPart
            // points back at this weapon, and an inactive Muzzle at x = 2.
            if (type == BaseWeapon.WeaponType.Pistol)
            {
                Make.Obj("Grip", root).AddComponent<Renderer>();
                GameObject bullet = Make.Obj("Bullet", root, 0, 0, false);
                bullet.AddComponent<Rigidbody>();
                bullet.AddComponent<BoxCollider>();
                bullet.AddComponent<ComplexPart>().baseWeapon = weapon;
                bullet.AddComponent<Renderer>();
                Make.Obj("Muzzle", root, 2, 0, false).AddComponent<Renderer>();
            }
            return Prefab(root);
        }
    }
}
