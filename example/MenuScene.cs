/*
 * Builds the Menu scene in code, and is registered by Host under "Menu". It first creates the
 * shared GameOptions, GameData and Player objects, an ad component, an analytics component,
 * MenuGame and a text-language component. It then builds a UIRoot with one child per menu panel:
 * start menu, mode chooser, level chooser, one- and two-player selects, versus set-up, options,
 * boosters, exit and daily reward. Every panel except StartMenu starts inactive, and nearly every
 * button sends its method name to MenuGame. It ends by handing MenuGame the prefabs for mode and
 * level items and eleven sprites.
 */
using UnityEngine;

namespace Example
{
    /// <summary>The Menu scene: persistent roots, MenuGame, its panels and prefabs, as the engine would load them.</summary>
    static class MenuScene
    {
        public static void Build()
        {
            // GameplayControl.Start finds GameData, Player and GameOptions by type, and the
            // Gameplay scene builder creates none of them, so they come from here.
            Make.Obj("GameOptions").AddComponent<GameOptions>();
            Make.Obj("GameData").AddComponent<GameData>();
            Make.Obj("Player").AddComponent<Player>();
            Make.Obj("ShowAdmob").AddComponent<ShowAdmob>();
            GoogleAnalyticsV3 analytics = Make.Obj("GoogleAnalyticsV3").AddComponent<GoogleAnalyticsV3>();
            GameObject m = Make.Obj("MenuGame");
            MenuGame menu = m.AddComponent<MenuGame>();
            MenuSceneTextLanguage t = Make.Obj("MenuSceneTextLanguage").AddComponent<MenuSceneTextLanguage>();
            GameObject root = Make.Obj("UIRoot");
            menu.googleanalytics = analytics;

            // Start menu
            GameObject start = Make.Obj("StartMenu", root);
            start.AddComponent<AdManager>();
            t.oneplayer = Make.Label("Label", Make.Button("OnePlayer", start, m, "OnePlayer"));
            t.twoplayers = Make.Label("Label", Make.Button("TwoPlayers", start, m, "TwoPlayers"));
            t.booster = Make.Label("Label", Make.Button("Booster", start, m, "Booster"));
            Make.Button("Options", start, m, "Options");
            Make.Button("Exit", start, m, "Exit");
            GameObject gold = Make.Obj("Gold", start);
            Make.Label("Total", gold);
            // AddGold starts inactive under the gold counter.
            GameObject addGold = Make.Obj("AddGold", gold, 0, 0, false);
            addGold.AddComponent<Animator>().AddState("anicalladdgold", 1f, "callvisible");
            addGold.AddComponent<addmorecoin>();
            Make.Label("Label", addGold);
            GameObject side = Make.Obj("Side", start);
            GameObject grid = Make.Obj("Grid", side);
            grid.AddComponent<UIGrid>();
            GameObject gift = Make.Button("Gift", grid, m, "Gift");
            menu.GiftRed = Make.Obj("GiftRed", gift);
            menu.GiftRed.AddComponent<UISprite>();
            Make.Button("MoreGames", grid, m, "MoreGames");
            Make.Button("Share", grid, m, "ShareGames");
            // Reposition is called after Gift, MoreGames and Share are all added, so the grid lays
            // out all three.
            grid.GetComponent<UIGrid>().Reposition();
            menu.StartMenu = start;

            // Campaign chooser
            GameObject chooser = Make.Obj("GameModeChooser", root, 0, 0, false);
            // The scroll view carries UIScrollView, so Host's drag command accepts its path.
            GameObject scroll = Make.Obj("ScrollView", chooser);
            scroll.AddComponent<UIScrollView>();
            // The centering grid is left empty here.
            Make.Obj("Grid", scroll).AddComponent<UICenterOnChild>();
            // The buy dialog starts hidden inside the chooser.
            GameObject buy = Make.Obj("BuyDialog", chooser, 0, 0, false);
            Make.Button("Yes", buy, m, "ConfirmBuy");
            Make.Button("No", buy, m, "CloseBuy");
            t.dialogcomfirmunlockmode = Make.Label("Desc", buy);
            Make.Button("Back", chooser, m, "callStartMenu");
            Make.Label("Label", Make.Obj("Gold", chooser));
            menu.GameModeChooser = chooser;

            // Level chooser
            GameObject levels = Make.Obj("LevelChooser", root, 0, 0, false);
            GameObject panel = Make.Obj("Panel", levels);
            // This Back button calls CickSelectLevel, the same method as the one-player
            // SelectLevel button.
            Make.Button("Back", panel, m, "CickSelectLevel");
            Make.Obj("Grid", panel);
            Make.Button("Home", panel, m, "callStartMenu");
            Make.Label("Label", Make.Obj("Title", panel));
            menu.LevelChooser = levels;

            // One player
            GameObject one = Make.Obj("OnePlayerSelect", root, 0, 0, false);
            GameObject cont = Make.Button("Continue", one, m, "ClickContinue");
            Make.Label("Level", cont);
            t.continue1playermode = Make.Label("Caption", cont);
            t.selectlevel1playermode = Make.Label("Caption", Make.Button("SelectLevel", one, m, "CickSelectLevel"));
            GameObject endless = Make.Button("Endless", one, m, "ClickEndless");
            Make.Label("Best", endless);
            t.endless1playermode = Make.Label("Caption", endless);
            Make.Button("Back", one, m, "callStartMenu");
            t.title1playermode = Make.Label("Title", one);
            menu.OnePlayerSelect = one;
            // TwoPlayerSelect is only an empty, inactive object.
            menu.TwoPlayerSelect = Make.Obj("TwoPlayerSelect", root, 0, 0, false);

            // Versus set-up
            GameObject versus = Make.Obj("TwoPlayersVersus", root, 0, 0, false);
            GameObject sliders = Make.Obj("Sliders", versus);
            // names and fns are parallel. Slider i is named names[i], and its Up and Down buttons
            // call "Up" + fns[i] and "Down" + fns[i]; for i = 0 these are UpStick1 and DownStick1.
            string[] names = { "Costume1", "Left1", "Right1", "Costume2", "Left2", "Right2", "Arena" };
            string[] fns = { "Stick1", "Left1", "Right1", "Stick2", "Left2", "Right2", "Arena" };
            UILabel[] captions = new UILabel[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                GameObject slider = Make.Obj(names[i], sliders);
                GameObject value = Make.Label("Value", slider).gameObject;
                // Each arrow button also gets a UILabel so show prints ">" or "<".
                Make.Button("Up", value, m, "Up" + fns[i]).AddComponent<UILabel>().text = ">";
                Make.Button("Down", value, m, "Down" + fns[i]).AddComponent<UILabel>().text = "<";
                captions[i] = Make.Label("Caption", slider);
            }
            // Caption order follows names: player 1 costume, left and right weapon, then the same
            // for player 2, then the arena.
            t.p1stickmanname = captions[0];
            t.p1weaponleft = captions[1];
            t.p1weaponright = captions[2];
            t.p2stickmanname = captions[3];
            t.p2weaponleft = captions[4];
            t.p2weaponright = captions[5];
            t.areaname = captions[6];
            Make.Button("Play", versus, m, "LoadVersus");
            Make.Button("Back", versus, m, "callStartMenu");
            t.title2playervesus = Make.Label("Title", versus);
            menu.TwoPlayersVersus = versus;

            // Options
            GameObject options = Make.Obj("OptionsSelect", root, 0, 0, false);
            GameObject opanel = Make.Obj("Panel", options);
            t.titleoption = Make.Label("Title", opanel);
            Make.Button("Reset", opanel, m, "Reset");
            Make.Button("Cancel", opanel, m, "callresetoptions");
            string[] rows = { "Particles", "Sounds", "Music", "Joystick", "Language" };
            // Row i's arrow buttons are named after arrows[i, 0] and arrows[i, 1] and call methods
            // of the same name. The first arrow shows "<" and the second ">", except in the
            // language row (i == 4), where NextLang shows ">" and PrevLang "<".
            string[,] arrows = { { "ParticlesOn", "ParticlesOff" }, { "SoundsOn", "SoundsOff" }, { "MusicOn", "MusicOff" }, { "JoystickLeft", "JoystickRight" }, { "NextLang", "PrevLang" } };
            UILabel[] values = new UILabel[rows.Length];
            UILabel[] rowCaptions = new UILabel[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                GameObject row = Make.Obj(rows[i], opanel);
                values[i] = Make.Label("Value", row);
                Make.Button(arrows[i, 0], values[i].gameObject, m, arrows[i, 0]).AddComponent<UILabel>().text = i == 4 ? ">" : "<";
                Make.Button(arrows[i, 1], values[i].gameObject, m, arrows[i, 1]).AddComponent<UILabel>().text = i == 4 ? "<" : ">";
                rowCaptions[i] = Make.Label("Caption", row);
            }
            // Captions and values go to t in the same row order as rows.
            t.particeloptions = rowCaptions[0];
            t.soundoptions = rowCaptions[1];
            t.musicoptions = rowCaptions[2];
            t.joysticksadeoption = rowCaptions[3];
            t.languageoption = rowCaptions[4];
            t.particeltypeoptions = values[0];
            t.soundtypeoption = values[1];
            t.musictypeoption = values[2];
            t.joysticksadetypeoption = values[3];
            t.languagetypeoption = values[4];
            Make.Button("Back", options, m, "callStartMenu");
            menu.OptionsSelect = options;

            // Boosters
            GameObject boosters = Make.Obj("BoosterSelect", root, 0, 0, false);
            GameObject bpanel = Make.Obj("Panel", boosters);
            t.titlebosster = Make.Label("Title", bpanel);
            Make.Label("Label", Make.Obj("Gold", bpanel));
            t.clickonicontobuy = Make.Label("Desc", bpanel);
            string[] kinds = { "Health", "Strength", "Deadly" };
            UILabel[] descs = new UILabel[3];
            UILabel[] costs = new UILabel[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject kind = Make.Obj(kinds[i], bpanel);
                // Each booster's buy button calls "buy" + kind, for example buyHealth, and shows
                // "+".
                GameObject buyButton = Make.Button("Buy", kind, m, "buy" + kinds[i]);
                buyButton.AddComponent<UISprite>();
                buyButton.AddComponent<UILabel>().text = "+";
                Make.Label("Count", kind);
                descs[i] = Make.Label("Desc", kind);
                costs[i] = Make.Label("Cost", kind);
                // The price label hangs under the cost label.
                Make.Label("Label", Make.Obj("Price", costs[i].gameObject));
            }
            t.descboosterhead = descs[0];
            t.descboosterstrength = descs[1];
            t.descboosterdeadly = descs[2];
            t.costhead = costs[0];
            t.coststrength = costs[1];
            t.costdeadly = costs[2];
            Make.Button("Back", boosters, m, "callStartMenu");
            menu.BoosterSelect = boosters;

            // Exit
            GameObject exit = Make.Obj("ExitSelect", root, 0, 0, false);
            t.titlecomfirmexit = Make.Label("Title", exit);
            t.contentcomfirmexit = Make.Label("Desc", exit);
            Make.Button("Yes", exit, m, "confirmExit");
            // Cancel also carries a UILabel so its caption can be set through t.
            t.cancelcomfirmexit = Make.Button("Cancel", exit, m, "cancelExit").AddComponent<UILabel>();
            menu.ExitSelect = exit;

            // Daily reward
            GameObject reward = Make.Obj("DailyReward", root, 0, 0, false);
            GameObject days = Make.Obj("Days", reward);
            // Five day tiles, Day1 to Day5, each have a sprite and a label.
            UILabel[] dayLabels = new UILabel[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject day = Make.Obj("Day" + (i + 1), days);
                day.AddComponent<UISprite>();
                dayLabels[i] = Make.Label("Label", day);
            }
            t.day1 = dayLabels[0];
            t.day2 = dayLabels[1];
            t.day3 = dayLabels[2];
            t.day4 = dayLabels[3];
            t.day5 = dayLabels[4];
            t.collect = Make.Label("Label", Make.Button("Collect", reward, m, "CollectReward"));
            t.titledailyreward = Make.Label("Title", reward);
            menu.DailyReward = reward;

            // Prefabs
            GameObject modeItem = Make.Button("GameModeItem", null, null, "callLevelChooser");
            modeItem.AddComponent<GameModeItem>();
            GameObject image = Make.Obj("Image", modeItem);
            image.AddComponent<UI2DSprite>();
            Make.Label("Name", image);
            Make.Label("Label", Make.Obj("Stars", image));
            // Buyable and Locked get fixed texts, unlike the other labels.
            Make.Label("Buyable", modeItem, "UNLOCK 2500");
            Make.Label("Locked", modeItem, "LOCKED");
            Engine.MakePrefab(modeItem);
            menu.GameModeItem = modeItem;

            // Each level item calls LoadGamePlay and has three star children, Star0 to Star2, each
            // showing "*".
            GameObject levelItem = Make.Button("LevelItem", null, null, "LoadGamePlay");
            levelItem.AddComponent<LevelItem>();
            levelItem.AddComponent<UISprite>();
            for (int i = 0; i < 3; i++)
            {
                GameObject star = Make.Obj("Star" + i, levelItem);
                star.AddComponent<UISprite>();
                star.AddComponent<UILabel>().text = "*";
            }
            Make.Label("Number", levelItem);
            Engine.MakePrefab(levelItem);
            menu.LevelItem = levelItem;

            // The eleven sprites, named mode0 to mode10, carry only names.
            menu.spr = new Sprite[11];
            for (int i = 0; i < menu.spr.Length; i++)
                menu.spr[i] = new Sprite { name = "mode" + i };
        }
    }
}
