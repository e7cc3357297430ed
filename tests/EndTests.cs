/*
 * Checks how fights end and what they leave behind: level wins and losses, boosters, endless and
 * versus results, the interstitial limit and pause. Each test builds a Game, opens a fight with
 * Game.Fight or with menu clicks, drives it with Game.Do commands, then reads labels, fighters and
 * PlayerPrefs strings. KillEnemies is the shared way to finish a level: it drops every living
 * enemy to 10 health and lands one punch from fighter 0 on each. Some tests point Debug.output at
 * a list to catch log lines such as the ad message.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests
{
    static void KillEnemies(Game game)
    {
        // The living enemies are copied with ToList first, because each kill changes who is alive,
        // and in endless mode new enemies join GameplayControl.instance.fighters as others die.
        foreach (StickMan enemy in GameplayControl.instance.fighters.Where(f => !f.isPlayer && f.isAlive).ToList())
        {
            enemy.currentHealth = 10;
            // Ten health is one plain punch, as the losing test shows, so each hit kills. The
            // index comes from the live list because hit commands name fighters by position, and
            // the 0.6 s wait puts a gap between one hit and the next.
            game.Do("wait 0.6", "hit 0.DownArmR " + GameplayControl.instance.fighters.IndexOf(enemy) + ".Spine1");
        }
    }

    [Fact]
    public void WinningALevelScoresGoalsUnlocksTheNextMapAndPays()
    {
        using (var game = new Game())
        {
            var log = new System.Collections.Generic.List<string>();
            Debug.output = log.Add;
            // Fight(0) opens a level on mode 0 map 0, and "wait 0.6" there covers the 0.5 s fade
            // that scene changes use.
            GameplayControl control = game.Fight(0);
            game.Do("click UI/InfoPanel/Start");
            game.Fighter(0).currentHealth = 40;
            KillEnemies(game);
            Assert.True(control.isEndGame);
            Assert.Equal("WIN", game.Text("UI/InfoPanel/Title"));
            // This first win earns the Goal2 star but not Goal3. The longer fight at the end of
            // the test gets the reverse.
            Assert.NotNull(game.Find("UI/InfoPanel/Goal2/Star"));
            Assert.Null(game.Find("UI/InfoPanel/Goal3/Star"));
            Assert.NotNull(game.Find("UI/InfoPanel/NextLevel"));
            Assert.NotNull(game.Find("UI/InfoPanel/Restart"));
            Assert.Null(game.Find("UI/InfoPanel/Start"));
            // The win shows one interstitial, seen in the captured Debug.output log.
            Assert.Contains("Interstitial ad shows", log);
            // After its first field, PersonalInfo holds gold, then the health, strength and deadly
            // booster counts, then the best endless count. The booster-shop and endless tests
            // confirm this order. Here 1020 is the starting 1000 gold plus 20 earned in this
            // fight.
            Assert.Equal("1020-1-1-1-0", string.Join("-", PlayerPrefs.GetString("PersonalInfo").Split('-').Skip(1)));
            // The lose test leaves a single record here. A win rewrites that record and adds a
            // second one after a '-'.
            Assert.Equal("0:2:1.1.0:0:0-1:0:0.0.0:0:1", PlayerPrefs.GetString("MapStar"));
            game.Do("click UI/InfoPanel/ToLevels", "wait 0.6");
            Assert.Equal("CLASSIC STICK", game.Text("LevelChooser/Panel/Title/Label"));
            Assert.True(game.Clickable("LevelChooser/Panel/Grid/1"));
            Assert.Equal(1f, game.Find("LevelChooser/Panel/Grid/0/Star1").GetComponent<UISprite>().color.a);
            // Continue opens the newest unlocked map, map 1, whose first enemy is Tom rather than
            // Bob.
            game.Do("click LevelChooser/Panel/Home", "click StartMenu/OnePlayer", "click OnePlayerSelect/Continue", "wait 0.6");
            Assert.Equal("Tom", game.Fighter(1).StickName);
            game.Do("click UI/InfoPanel/Start", "wait 79.5");
            KillEnemies(game);
            // The 79.5 s wait and the 0.6 s waits inside KillEnemies leave the HUD clock at 80
            // when the level ends.
            Assert.Equal("80", game.Text("UI/Hud/Time/Value"));
            Assert.Null(game.Find("UI/InfoPanel/Goal2/Star"));
            Assert.NotNull(game.Find("UI/InfoPanel/Goal3/Star"));
        }
    }

    [Fact]
    public void LowerScoreKeepsTheStarsAndTheLastMapCompletesTheCampaign()
    {
        using (var game = new Game())
        {
            Player player = Game.Get<Player>();
            // Map 4 is stored beforehand with 3 stars and goals "1.1.1". The weaker win that
            // follows must not overwrite them.
            player.SetMapStar(4, 3, "1.1.1", 0, 4);
            game.Fight(0, 0, 4);
            game.Do("click UI/InfoPanel/Start");
            KillEnemies(game);
            Assert.Equal(3, player.CheckStarMap(4));
            Assert.Equal("1.1.1", player.GetMapAchie(4));
            Assert.Null(game.Find("UI/InfoPanel/Goal2/Star"));
            Assert.NotNull(game.Find("UI/InfoPanel/Goal3/Star"));
            // Map 4 ends mode 0, so NextLevel is replaced by the campaign-completed text.
            Assert.Null(game.Find("UI/InfoPanel/NextLevel"));
            Assert.Equal("CAMPAIGN\nCLASSIC STICK\nIS COMPLETED!", game.Text("UI/InfoPanel/Campaign"));
            // Completing mode 0 sets mode 1 to 1, the buyable state in the campaign chooser, while
            // CheckStarMap(5) stays -1.
            Assert.Equal(1, player.CheckMode(1));
            Assert.Equal(-1, player.CheckStarMap(5));
            // Map 2 of mode 10 also ends its campaign, with that campaign's name in the text.
            game.Fight(0, 10, 2);
            game.Do("click UI/InfoPanel/Start");
            KillEnemies(game);
            Assert.Equal("WIN", game.Text("UI/InfoPanel/Title"));
            Assert.Equal("CAMPAIGN\nVIKING STICK\nIS COMPLETED!", game.Text("UI/InfoPanel/Campaign"));
        }
    }

    [Fact]
    public void InterstitialShowsAtMostOnceInThirtySeconds()
    {
        using (var game = new Game())
        {
            var log = new System.Collections.Generic.List<string>();
            Debug.output = log.Add;
            ShowAdmob ads = ShowAdmob.Instance;
            game.Do("wait 1");
            ads.ShowInterstitial();
            game.Do("wait 10");
            ads.ShowInterstitial();
            Assert.Single(log, "Interstitial ad shows");
            // The first call at 1 s shows an ad. The second, 10 s later, is held back. The third,
            // 31 s after the first, is past the 30 s gap and shows.
            game.Do("wait 21");
            ads.ShowInterstitial();
            Assert.Equal(2, log.Count(l => l == "Interstitial ad shows"));
        }
    }

    [Fact]
    public void LosingALevelUnlocksNothing()
    {
        using (var game = new Game())
        {
            GameplayControl control = game.Fight(0);
            game.Do("click UI/InfoPanel/Start");
            // At 10 health the player dies from one punch by fighter 1.
            game.Fighter(0).currentHealth = 10;
            game.Do("hit 1.DownArmR 0.Spine1");
            Assert.True(control.isEndGame);
            Assert.Equal("LOSE", game.Text("UI/InfoPanel/Title"));
            Assert.Null(game.Find("UI/InfoPanel/NextLevel"));
            Assert.NotNull(game.Find("UI/InfoPanel/ToLevels"));
            // A loss leaves MapStar with its single untouched record.
            Assert.Equal("0:0:0.0.0:0:0", PlayerPrefs.GetString("MapStar"));
            // Restart loads a new GameplayControl on the same map, so Bob is again fighter 1.
            game.Do("click UI/InfoPanel/Restart", "wait 0.6");
            Assert.NotSame(control, GameplayControl.instance);
            Assert.Equal("Bob", game.Fighter(1).StickName);
        }
    }

    [Fact]
    public void BoostersHealStrengthenOrKillOncePerFight()
    {
        using (var game = new Game())
        {
            Player player = Game.Get<Player>();
            player.DeadlyBooster = 2;
            GameplayControl control = game.Fight(0);
            Assert.Equal("x2", game.Text("UI/Hud/Deadly/Count"));
            // The deadly booster kills fighter 1 at once. The kill counts like any other and pays
            // 10 gold, taking 1000 to 1010.
            game.Do("click UI/InfoPanel/Start", "click UI/Hud/Deadly");
            Assert.False(game.Fighter(1).isAlive);
            Assert.Equal("1", game.Text("UI/Hud/Kills/Value"));
            Assert.Equal(1010, player.gold);
            Assert.Equal("x1", game.Text("UI/Hud/Deadly/Count"));
            // The tail reads health 1, strength 1, deadly 1 and best endless 0, so the spent
            // deadly booster is saved right away.
            Assert.EndsWith("-1-1-1-0", PlayerPrefs.GetString("PersonalInfo"));
            Assert.True(game.Fighter(0).isBoosted);
            // A second booster in the same fight is refused with a message, and HealthBooster
            // keeps its 1.
            game.Do("click UI/Hud/Health");
            Assert.Equal("You can use only\none booster per fight", game.Text("UI/Hud/Message"));
            Assert.Equal(1, player.HealthBooster);
            KillEnemies(game);
            // On this map the win test earned Goal2 without boosters; after the deadly booster it
            // is not earned.
            Assert.Null(game.Find("UI/InfoPanel/Goal2/Star"));
        }
        using (var game = new Game())
        {
            game.Fight(0);
            game.Fighter(0).currentHealth = 20;
            game.Do("click UI/InfoPanel/Start", "click UI/Hud/Health");
            Assert.Equal(100, game.Fighter(0).currentHealth);
            Assert.Equal(0, Game.Get<Player>().HealthBooster);
        }
        using (var game = new Game())
        {
            game.Fight(0);
            // With strength active, one spine punch takes the enemy from 50 to 30, twice the 10 a
            // plain head punch takes in the fight tests.
            game.Do("click UI/InfoPanel/Start", "click UI/Hud/Strength", "hit 0.DownArmR 1.Spine1");
            Assert.Equal(30, game.Fighter(1).currentHealth);
        }
    }

    [Fact]
    public void BoostersAreUnavailableInVersus()
    {
        using (var game = new Game())
        {
            game.Do("click StartMenu/TwoPlayers", "click TwoPlayersVersus/Play", "wait 0.6", "click UI/Hud/Deadly");
            Assert.Equal("Boosters are unavailable\nin this mode", game.Text("UI/Hud/Message"));
            // Versus refuses the booster, so the count stays at its starting 1.
            Assert.Equal(1, Game.Get<Player>().DeadlyBooster);
        }
    }

    [Fact]
    public void EndlessBringsEnemiesOneByOneAndKeepsTheBestCount()
    {
        using (var game = new Game())
        {
            game.Do("click StartMenu/OnePlayer", "click OnePlayerSelect/Endless", "wait 0.6");
            GameplayControl control = GameplayControl.instance;
            KillEnemies(game);
            KillEnemies(game);
            // Each kill brings in the next enemy, so two kills grow the list to four. The
            // conditional uses Unity's destroyed-object check. Bodies last about 4 s after death,
            // longer than the two short rounds of kills, so all four are still present.
            Assert.Equal(new[] { "YOU", "Bob", "Max", "Tom" }, control.fighters.Select(f => f ? f.StickName : "gone"));
            Assert.Equal("2", game.Text("UI/Hud/Kills/Value"));
            game.Fighter(0).DoDie();
            Assert.Equal("KILLS 2", game.Text("UI/EndlessPanel/Title"));
            // Dying ends the run; the panel shows the kills, and the last PersonalInfo field saves
            // 2 as the best.
            Assert.EndsWith("-2", PlayerPrefs.GetString("PersonalInfo"));
            game.Do("click UI/EndlessPanel/MainMenu", "wait 0.6");
            Assert.Equal("(Best: 2)", game.Text("OnePlayerSelect/Endless/Best"));
            game.Do("click OnePlayerSelect/SelectLevel", "wait 0.2");
            // Endless left OpenModeIndex at -1, so the campaign chooser sits at 0 with centering
            // turned off.
            Assert.Equal(0, game.Find("GameModeChooser/ScrollView").transform.localPosition.x);
            Assert.False(game.Find("GameModeChooser/ScrollView/Grid").GetComponent<UICenterOnChild>().enabled);
            Game.Get<GameData>().loadMode = 1;
            game.Fight(1);
            // A second endless run that dies with no kills leaves BestEndless at 2, both now and
            // after a restart.
            game.Fighter(0).DoDie();
            Assert.Equal(2, Game.Get<Player>().BestEndless);
            game.Restart();
            Assert.Equal(2, Game.Get<Player>().BestEndless);
        }
    }

    [Fact]
    public void VersusEndsWhenOnePlayerDiesAndOffersMenuAndRetry()
    {
        using (var game = new Game())
        {
            game.Do("click StartMenu/TwoPlayers", "click TwoPlayersVersus/Play", "wait 0.6");
            game.Fighter(1).currentHealth = 10;
            game.Do("hit 0.DownArmR 1.Spine1");
            Assert.Equal("PLAYER 1 WIN", game.Text("UI/EndlessPanel/Title"));
            game.Do("click UI/EndlessPanel/Retry", "wait 0.6");
            // Retry starts the versus fight again with full health.
            Assert.Equal(100, game.Fighter(1).currentHealth);
            game.Fighter(0).DoDie();
            Assert.Equal("PLAYER 2 WIN", game.Text("UI/EndlessPanel/Title"));
            game.Do("click UI/EndlessPanel/MainMenu", "wait 0.6");
            // MainMenu from a versus result returns to the versus setup screen.
            Assert.NotNull(game.Find("TwoPlayersVersus"));
        }
    }

    [Fact]
    public void PauseHoldsTheFightAndTheButtonsLeaveWhereTheyShould()
    {
        using (var game = new Game())
        {
            GameplayControl control = game.Fight(0);
            game.Do("click UI/InfoPanel/Start", "wait 1.1", "click UI/Hud/Pause", "wait 1");
            StickMan enemy = game.Fighter(1);
            Vector3 head = enemy.head.transform.position;
            game.Do("wait 3");
            // The fight was paused at about 1.1 s. After 3 more seconds the clock still shows 1
            // and the enemy head has not moved, to 3 decimal places.
            Assert.Equal("1", game.Text("UI/Hud/Time/Value"));
            Assert.Equal(head.x, enemy.head.transform.position.x, 3);
            Assert.Equal("PAUSE", game.Text("UI/PausePanel/Title"));
            game.Do("click UI/PausePanel/Resume", "wait 1");
            // One second after Resume the clock has advanced to 2.
            Assert.Equal("2", game.Text("UI/Hud/Time/Value"));
            game.Do("click UI/Hud/Pause", "click UI/PausePanel/MainMenu", "wait 0.6");
            Assert.NotNull(game.Find("StartMenu"));
            game.Fight(0, 0, 0);
            game.Do("click UI/InfoPanel/Start", "click UI/Hud/Pause", "click UI/PausePanel/ToLevels", "wait 0.6");
            Assert.Equal("CLASSIC STICK", game.Text("LevelChooser/Panel/Title/Label"));
            game.Fight(0, 0, 0);
            game.Do("click UI/InfoPanel/Start");
            KillEnemies(game);
            // NextLevel after a win on map 0 opens map 1.
            game.Do("click UI/InfoPanel/NextLevel", "wait 0.6");
            Assert.Equal(1, Game.Get<GameData>().OpenMapIndex);
            Assert.Equal("Tom", game.Fighter(1).StickName);
            game.Fight(1);
            game.Do("click UI/Hud/Pause");
            Assert.NotNull(game.Find("UI/PausePanel/MainMenu"));
            // Pausing in endless offers MainMenu but no ToLevels.
            Assert.Null(game.Find("UI/PausePanel/ToLevels"));
        }
    }
}
