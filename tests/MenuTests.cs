/*
 * Covers the menu scene: daily reward, gift ads, the one-player screen, the campaign and level
 * choosers, versus setup, options, the booster shop, exit and outside links. Tests click through
 * menu paths with Game.Do and check labels, clickability, and the gold and booster counts that
 * Player keeps and writes to PlayerPrefs. Data that must exist at start is written to PlayerPrefs
 * and loaded with Game.Restart, which saves and starts the host again on the same folder. A fresh
 * Game starts with 1000 gold, one booster of each kind and the daily reward on offer.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Builds a game whose daily reward was last collected on the given day at the given streak
    /// count. Player data is saved first and the reward key written after it. The restart then
    /// saves both and starts the menu from them.
    /// </summary>
    static Game WithRewardDay(DateTime day, int count)
    {
        var game = new Game();
        Game.Get<Player>().SavePlayerData();
        // The key is written as day:month:year:count from the given DateTime.
        PlayerPrefs.SetString("DailyReward", day.Day + ":" + day.Month + ":" + day.Year + ":" + count);
        game.Restart();
        return game;
    }

    [Fact]
    public void DailyRewardOffersTheStreaksNextDayAndCollectPaysDimsAndSaves()
    {
        // Collected yesterday on day 2, the streak offers day 3, which pays 500.
        using (var game = WithRewardDay(DateTime.Today.AddDays(-1), 2))
        {
            game.Do("click DailyReward/Collect");
            Assert.Equal("+ 500", game.Text("StartMenu/Gold/AddGold/Label"));
            Assert.Equal("1000", game.Text("StartMenu/Gold/Total"));
            // The collected day's item is dimmed below full alpha.
            Assert.True(Game.Get<MenuGame>().DailyReward.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().color.a < 1);
            game.Do("wait 1");
            // The gold total animates from 1000 to 1500 within a second, and the +500 label goes
            // away.
            Assert.Equal("1500", game.Text("StartMenu/Gold/Total"));
            Assert.Null(game.Find("StartMenu/Gold/AddGold"));
            // The saved gold field, right after the first PersonalInfo field, starts with 1500.
            Assert.StartsWith("1500", PlayerPrefs.GetString("PersonalInfo").Split('-')[1]);
        }
    }

    [Fact]
    public void DailyRewardWrapsAfterDayFiveAndIsNotOfferedTwiceADay()
    {
        using (var game = WithRewardDay(DateTime.Today.AddDays(-3), 5))
        {
            // A streak at day 5, last collected three days ago, starts over at day 1, which pays
            // 100, taking 1000 to 1100.
            Assert.EndsWith(":1", Game.Get<Player>().RewardDay);
            game.Do("click DailyReward/Collect", "wait 1");
            Assert.Equal("1100", game.Text("StartMenu/Gold/Total"));
        }
        // A reward already collected today is not offered again, so the panel is absent.
        using (var game = WithRewardDay(DateTime.Today, 3))
            Assert.Null(game.Find("DailyReward"));
    }

    [Fact]
    public void GiftAdPaysFiftyUntilTheTenthAdOfTheDay()
    {
        using (var game = new Game())
        {
            // Day 1 of the daily reward pays 100 and one gift ad pays 50: 1000 + 100 + 50 = 1150.
            game.Do("click DailyReward/Collect", "click StartMenu/Side/Grid/Gift");
            Assert.Equal("+ 50", game.Text("StartMenu/Gold/AddGold/Label"));
            Assert.Null(game.Find("StartMenu/Side/Grid/Gift/GiftRed"));
            game.Do("wait 1");
            Assert.Null(game.Find("StartMenu/Gold/AddGold"));
            Assert.Equal("1150", game.Text("StartMenu/Gold/Total"));
            // Nine more ads at 50 each add 450, giving 1600. adsunity counts all ten.
            for (int i = 2; i <= 10; i++)
                game.Do("click StartMenu/Side/Grid/Gift");
            Assert.Equal(1600, Game.Get<Player>().gold);
            Assert.EndsWith(":10", PlayerPrefs.GetString("adsunity"));
            // After the tenth ad the Gift button is removed, and MoreGames moves into its place at
            // x 0.
            Assert.Null(game.Find("StartMenu/Side/Grid/Gift"));
            Assert.Equal(0, game.Find("StartMenu/Side/Grid/MoreGames").transform.localPosition.x);
            // Do returns the host's response lines; clicking an object that cannot be clicked
            // returns "does not take clicks".
            Assert.Contains("does not take clicks", game.Do("click StartMenu/Side/Grid/Gift")[0]);
            // Calling ShowAd directly past the limit pays nothing.
            Game.Get<AdManager>().ShowAd(string.Empty);
            Assert.Equal(1600, Game.Get<Player>().gold);
            // After the stored value is replaced and the game restarts, the counter reads 0 and
            // the Gift button is back.
            PlayerPrefs.SetString("adsunity", "20001:10");
            game.Restart();
            Assert.Equal(0, Game.Get<AdManager>().numbercalladsunity);
            Assert.NotNull(game.Find("StartMenu/Side/Grid/Gift"));
        }
    }

    [Fact]
    public void OnePlayerScreenShowsTheLastMapAndOpensItOrEndless()
    {
        using (var game = new Game())
        {
            Player player = Game.Get<Player>();
            player.BestEndless = 7;
            // Unlocking map 1 of mode 0 makes Continue show and open LEVEL 2.
            player.SetMapUnlock(1, 0, 1);
            game.Do("click StartMenu/OnePlayer");
            Assert.Equal("CLASSIC STICK LEVEL 2", game.Text("OnePlayerSelect/Continue/Level"));
            Assert.Equal("(Best: 7)", game.Text("OnePlayerSelect/Endless/Best"));
            game.Do("click OnePlayerSelect/Continue");
            GameData data = Game.Get<GameData>();
            Assert.Equal(new[] { 0, 0, 1 }, new[] { data.loadMode, data.OpenModeIndex, data.OpenMapIndex });
            game.Do("wait 0.6");
            Assert.NotNull(GameplayControl.instance);
            Assert.Equal("Tom", GameplayControl.instance.fighters[1].StickName);
            Application.LoadLevel("Menu");
            game.Do("wait 0.1", "click StartMenu/OnePlayer", "click OnePlayerSelect/Endless");
            // Endless sets loadMode 1 and clears both indexes to -1.
            Assert.Equal(new[] { 1, -1, -1 }, new[] { data.loadMode, data.OpenModeIndex, data.OpenMapIndex });
        }
    }

    [Fact]
    public void CampaignChooserListsCampaignsSnapsAndBuysABuyableOne()
    {
        using (var game = new Game())
        {
            Player player = Game.Get<Player>();
            // Setting modeUnlock[1] to 1 makes mode 1 buyable. Item states read 0 for open, 1 for
            // buyable and 2 for locked.
            player.modeUnlock[1] = 1;
            player.gold = 3000;
            Game.Get<GameData>().OpenModeIndex = 1;
            game.Do("click StartMenu/OnePlayer", "click OnePlayerSelect/SelectLevel", "wait 0.2");
            Transform grid = game.Find("GameModeChooser/ScrollView/Grid").transform;
            Assert.Equal(11, grid.childCount);
            Assert.Equal("ADVANCED STICK", game.Text("GameModeChooser/ScrollView/Grid/1/Image/Name"));
            Assert.Equal("0/15", game.Text("GameModeChooser/ScrollView/Grid/0/Image/Stars/Label"));
            Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 3).Select(i => grid.GetChild(i).GetComponent<GameModeItem>().state));
            // With OpenModeIndex 1 the list centers on item 1 at -512. Items are 512 apart, so a
            // -600 drag snaps to item 2 at -1024.
            Assert.Equal(-512, game.Find("GameModeChooser/ScrollView").transform.localPosition.x);
            game.Do("drag GameModeChooser/ScrollView -600");
            Assert.Equal(-1024, game.Find("GameModeChooser/ScrollView").transform.localPosition.x);
            // A locked item opens no buy dialog, and No closes the dialog without buying.
            game.Do("click GameModeChooser/ScrollView/Grid/2");
            Assert.Null(game.Find("GameModeChooser/BuyDialog"));
            game.Do("click GameModeChooser/ScrollView/Grid/1", "click GameModeChooser/BuyDialog/No");
            Assert.Null(game.Find("GameModeChooser/BuyDialog"));
            game.Do("click GameModeChooser/ScrollView/Grid/1", "click GameModeChooser/BuyDialog/Yes");
            // Buying takes 3000 down to 500, so the campaign costs 2500. Mode 1 becomes open, map
            // 10's stars go from locked to 0, and ModeUnlock is saved.
            Assert.Equal(500, player.gold);
            Assert.Equal(0, player.CheckMode(1));
            Assert.Equal(0, player.CheckStarMap(10));
            Assert.Equal("0-0-2-2-2-2-2-2-2-2-2", PlayerPrefs.GetString("ModeUnlock"));
            game.Do("click GameModeChooser/ScrollView/Grid/1");
            Assert.Equal("ADVANCED STICK", game.Text("LevelChooser/Panel/Title/Label"));
        }
    }

    [Fact]
    public void BuyableCampaignNeedsTheGold()
    {
        using (var game = new Game())
        {
            // The starting 1000 gold is not enough for this campaign, so clicking it opens no
            // dialog.
            Game.Get<Player>().modeUnlock[1] = 1;
            game.Do("click StartMenu/OnePlayer", "click OnePlayerSelect/SelectLevel", "wait 0.2", "click GameModeChooser/ScrollView/Grid/1");
            Assert.Null(game.Find("GameModeChooser/BuyDialog"));
        }
    }

    [Fact]
    public void LevelChooserListsMapsWithStarsAndRefusesLockedOnes()
    {
        using (var game = new Game())
        {
            // Map 0 is stored with 2 stars and map 1 unlocked. Map 2 stays locked and does not
            // take clicks.
            Game.Get<Player>().SetMapStar(0, 2, "1.1.0", 0, 0);
            Game.Get<Player>().SetMapUnlock(1, 0, 1);
            game.Do("click StartMenu/OnePlayer", "click OnePlayerSelect/SelectLevel", "wait 0.2", "click GameModeChooser/ScrollView/Grid/0");
            Assert.Equal("CLASSIC STICK", game.Text("LevelChooser/Panel/Title/Label"));
            Transform grid = game.Find("LevelChooser/Panel/Grid").transform;
            Assert.Equal(5, grid.childCount);
            // Number labels show the map index plus one.
            Assert.Equal("3", game.Text("LevelChooser/Panel/Grid/2/Number"));
            Assert.Equal(new Vector3(200, 0, 0).x, grid.GetChild(3).localPosition.x);
            Assert.Equal(150, grid.GetChild(4).localPosition.y);
            Assert.Equal(1f, grid.GetChild(0).GetChild(1).GetComponent<UISprite>().color.a);
            Assert.True(grid.GetChild(0).GetChild(2).GetComponent<UISprite>().color.a < 1);
            Assert.False(game.Clickable("LevelChooser/Panel/Grid/2"));
            Assert.Contains("does not take clicks", game.Do("click LevelChooser/Panel/Grid/2")[0]);
            game.Do("click LevelChooser/Panel/Grid/1");
            GameData data = Game.Get<GameData>();
            // Clicking an open map sets loadMode 0 and that mode and map in GameData.
            Assert.Equal(new[] { 0, 0, 1 }, new[] { data.loadMode, data.OpenModeIndex, data.OpenMapIndex });
        }
    }

    [Fact]
    public void VersusSetUpStepsSlidersWithinBoundsAndStoresBothPlayers()
    {
        using (var game = new Game())
        {
            // The Left1 slider starts at None with Down disabled.
            game.Do("click StartMenu/TwoPlayers");
            Assert.Equal("None", game.Text("TwoPlayersVersus/Sliders/Left1/Value"));
            Assert.False(game.Clickable("TwoPlayersVersus/Sliders/Left1/Value/Down"));
            for (int i = 0; i < 9; i++)
                game.Do("click TwoPlayersVersus/Sliders/Left1/Value/Up");
            Assert.Equal("Nunchunks", game.Text("TwoPlayersVersus/Sliders/Left1/Value"));
            Assert.False(game.Clickable("TwoPlayersVersus/Sliders/Left1/Value/Up"));
            // One Arena step gives mapSpike 1, shown as SideSpikes. The choices are still there
            // after the menu reloads.
            game.Do("click TwoPlayersVersus/Sliders/Costume2/Value/Up", "click TwoPlayersVersus/Sliders/Arena/Value/Up", "click TwoPlayersVersus/Play");
            GameData data = Game.Get<GameData>();
            Assert.Equal(2, data.loadMode);
            Assert.Equal(1, data.mapSpike);
            Assert.Equal(BaseWeapon.WeaponType.Nunchuck, data.Player1.leftHand);
            Assert.Equal(0, data.Player2.costume);
            game.Do("wait 0.6");
            Assert.Equal(2, GameplayControl.instance.fighters.Count);
            Application.LoadLevel("Menu");
            game.Do("wait 0.1", "click StartMenu/TwoPlayers");
            Assert.Equal("Nunchunks", game.Text("TwoPlayersVersus/Sliders/Left1/Value"));
            Assert.Equal("SideSpikes", game.Text("TwoPlayersVersus/Sliders/Arena/Value"));
        }
    }

    [Fact]
    public void BoxingArenaGreysTheOtherSlidersAndGivesGlovesToBoth()
    {
        using (var game = new Game())
        {
            game.Do("click StartMenu/TwoPlayers");
            // Four Arena steps reach Boxing, the last arena. The other sliders are then disabled
            // and greyed, both players get gloves, and they spawn at -20 and 20.
            for (int i = 0; i < 4; i++)
                game.Do("click TwoPlayersVersus/Sliders/Arena/Value/Up");
            Assert.Equal("Boxing", game.Text("TwoPlayersVersus/Sliders/Arena/Value"));
            Assert.False(game.Clickable("TwoPlayersVersus/Sliders/Arena/Value/Up"));
            Assert.False(game.Clickable("TwoPlayersVersus/Sliders/Costume1/Value/Up"));
            Assert.Equal(Color.grey, game.Find("TwoPlayersVersus/Sliders/Right2/Value/Down").GetComponent<UILabel>().color);
            game.Do("click TwoPlayersVersus/Play");
            GameData data = Game.Get<GameData>();
            Assert.Equal(GameModes.Mode.Boxing, data.VersusMapMode);
            Assert.Equal(BaseWeapon.WeaponType.Boxing, data.Player2.rightHand);
            Assert.Equal(new[] { -20f, 20f }, new[] { data.Player1.spawnPosition.x, data.Player2.spawnPosition.x });
        }
    }

    [Fact]
    public void OptionsSetValuesSwitchLanguageResetAndCancel()
    {
        using (var game = new Game())
        {
            GameOptions options = Game.Get<GameOptions>();
            game.Do("click StartMenu/Options");
            // Particles start On in green, with the On button disabled. Sounds Off turns the label
            // red.
            Assert.Equal("On", game.Text("OptionsSelect/Panel/Particles/Value"));
            Assert.Equal(Color.green, game.Find("OptionsSelect/Panel/Particles/Value").GetComponent<UILabel>().color);
            Assert.False(game.Clickable("OptionsSelect/Panel/Particles/Value/ParticlesOn"));
            game.Do("click OptionsSelect/Panel/Sounds/Value/SoundsOff", "click OptionsSelect/Panel/Joystick/Value/JoystickRight");
            Assert.False(options.isOnSound);
            Assert.Equal(Color.red, game.Find("OptionsSelect/Panel/Sounds/Value").GetComponent<UILabel>().color);
            Assert.False(options.isLeftJoyStick);
            // Reset restores the defaults for sound and joystick side.
            game.Do("click OptionsSelect/Panel/Reset");
            Assert.True(options.isOnSound && options.isLeftJoyStick);
            // NextLang changes the labels at once to the Russian strings.
            game.Do("click OptionsSelect/Panel/Music/Value/MusicOff", "click OptionsSelect/Panel/Language/Value/NextLang");
            Assert.Equal("ОПЦИИ", game.Text("OptionsSelect/Panel/Title"));
            Assert.Equal("выкл", game.Text("OptionsSelect/Panel/Music/Value"));
            Assert.False(game.Clickable("OptionsSelect/Panel/Language/Value/NextLang"));
            // Cancel throws away the unsaved music and language changes and restores the English
            // labels.
            game.Do("click OptionsSelect/Panel/Cancel");
            Assert.True(options.isOnMusic);
            Assert.Equal(0, options.getlanguage());
            Assert.Equal("OPTIONS", game.Text("OptionsSelect/Panel/Title"));
            // Back keeps the language change, so it is still in place after a restart.
            game.Do("click OptionsSelect/Panel/Language/Value/NextLang", "click OptionsSelect/Back");
            game.Restart();
            Assert.Equal("1 ИГРОК", game.Text("StartMenu/OnePlayer/Label"));
            game.Do("click StartMenu/Options", "click OptionsSelect/Panel/Joystick/Value/JoystickRight", "click OptionsSelect/Back",
                "click StartMenu/OnePlayer", "click OnePlayerSelect/Continue", "wait 0.6");
            // JoystickRight moves the fight joystick from its default -50 to x 50.
            Assert.Equal(50, game.Find("UI/Joystick").transform.position.x);
        }
    }

    [Fact]
    public void BoosterShopSellsWhatTheGoldCovers()
    {
        using (var game = new Game())
        {
            Game.Get<Player>().StrengthBooster = 4;
            game.Do("click StartMenu/Booster");
            Assert.Equal("1000", game.Text("BoosterSelect/Panel/Gold/Label"));
            Assert.Equal("x1", game.Text("BoosterSelect/Panel/Health/Count"));
            Assert.Equal("1000", game.Text("BoosterSelect/Panel/Deadly/Cost/Price/Label"));
            // The health booster costs 500, leaving 500 of the starting 1000.
            game.Do("click BoosterSelect/Panel/Health/Buy");
            Assert.Equal("x2", game.Text("BoosterSelect/Panel/Health/Count"));
            Assert.Equal("500", game.Text("BoosterSelect/Panel/Gold/Label"));
            Assert.Equal("500-2-4-1-0", string.Join("-", PlayerPrefs.GetString("PersonalInfo").Split('-').Skip(1)));
            // The deadly booster costs 1000, more than the 500 left, so its Buy button is disabled
            // at half alpha.
            Assert.False(game.Clickable("BoosterSelect/Panel/Deadly/Buy"));
            Assert.Contains("does not take clicks", game.Do("click BoosterSelect/Panel/Deadly/Buy")[0]);
            Assert.Equal(0.5f, game.Find("BoosterSelect/Panel/Deadly/Buy").GetComponent<UISprite>().color.a);
            game.Do("click BoosterSelect/Panel/Strength/Buy");
            // The strength purchase spends the last 500, so its Buy button turns off as well.
            Assert.False(game.Clickable("BoosterSelect/Panel/Strength/Buy"));
            Assert.Equal(0, Game.Get<Player>().gold);
            game.Restart();
            game.Do("click StartMenu/Booster");
            // The bought counts survive the restart: health 2, strength 5, deadly 1.
            Assert.Equal(new[] { "x2", "x5", "x1" }, new[] { "Health", "Strength", "Deadly" }.Select(b => game.Text("BoosterSelect/Panel/" + b + "/Count")));
        }
    }

    [Fact]
    public void ExitDialogCancelsOrQuits()
    {
        using (var game = new Game())
        {
            game.Do("click StartMenu/Exit");
            Assert.Equal("Exit Game", game.Text("ExitSelect/Title"));
            game.Do("click ExitSelect/Cancel");
            Assert.Null(game.Find("ExitSelect"));
            Assert.False(Engine.QuitRequested);
            // Cancel closes the exit dialog without quitting, and Yes sets Engine.QuitRequested.
            game.Do("click StartMenu/Exit", "click ExitSelect/Yes");
            Assert.True(Engine.QuitRequested);
        }
    }

    [Fact]
    public void MoreGamesAndShareOpenTheirAddresses()
    {
        using (var game = new Game())
        {
            var log = new System.Collections.Generic.List<string>();
            Debug.output = log.Add;
            // Each button logs an "Opening" line with its web address.
            game.Do("click StartMenu/Side/Grid/MoreGames", "click StartMenu/Side/Grid/Share");
            Assert.Contains(log, l => l.StartsWith("Opening https://play.google.com/"));
            Assert.Contains(log, l => l.StartsWith("Opening https://www.facebook.com/"));
        }
    }
}
