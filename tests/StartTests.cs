/*
 * Xunit checks of startup behaviour, driven through a Game harness that exposes scene text and
 * objects by path, runs click and wait scripts, restarts the game and returns live components
 * through Game.Get. Tests that need persistence change the state, call Restart, then read it
 * again, so each pair of assertions brackets the restart. The last test uses SimpleJSON alone,
 * with no Game instance, and pins both its lenient reads and its text and binary output.
 */
using System;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartMenuShowsCaptionsGoldAndTheFirstDailyRewardThenKeepsTheProfile()
    {
        using (var game = new Game())
        {
            Assert.Equal("1 PLAYER", game.Text("StartMenu/OnePlayer/Label"));
            Assert.Equal("2 PLAYERS", game.Text("StartMenu/TwoPlayers/Label"));
            Assert.Equal("1000", game.Text("StartMenu/Gold/Total"));
            Assert.NotNull(game.Find("DailyReward"));
            // The collect click is followed by a one-second wait before the total is read; the
            // test expects the reward to add 100 to the starting 1000.
            game.Do("click DailyReward/Collect", "wait 1");
            Assert.Equal("1100", game.Text("StartMenu/Gold/Total"));
            // After a restart, the total must stay at 1100 and the reward panel must be absent, so
            // collection is expected to persist with the profile.
            game.Restart();
            Assert.Equal("1100", game.Text("StartMenu/Gold/Total"));
            Assert.Null(game.Find("DailyReward"));
        }
    }

    [Fact]
    public void SavedLanguageGivesRussianCaptions()
    {
        using (var game = new Game())
        {
            // The language choice is written to PlayerPrefs before Restart so the captions are
            // built from the stored value.
            PlayerPrefs.SetInt("oplanguage", 3);
            game.Restart();
            Assert.Equal("1 ИГРОК", game.Text("StartMenu/OnePlayer/Label"));
        }
    }

    [Theory]
    [InlineData(0, "StartMenu")]
    [InlineData(1, "LevelChooser")]
    [InlineData(2, "OnePlayerSelect")]
    [InlineData(3, "TwoPlayersVersus")]
    public void MenuOpensOnTheScreenThatStartLoadIDNames(int id, string screen)
    {
        using (var game = new Game())
        {
            GameData data = Game.Get<GameData>();
            data.StartLoadID = id;
            data.OpenModeIndex = 0;
            // StartLoadID and OpenModeIndex are set before the Menu scene loads, so it reads them
            // on entry; the short wait lets that happen.
            Application.LoadLevel("Menu");
            game.Do("wait 0.1");
            // Exactly one of the four panels may exist, the one named for this id; any other match
            // or absence fails.
            foreach (string panel in new[] { "StartMenu", "LevelChooser", "OnePlayerSelect", "TwoPlayersVersus" })
                Assert.Equal(panel == screen, game.Find(panel) != null);
            // The menu is expected to reset StartLoadID to 0 once it has used it.
            Assert.Equal(0, Game.Get<GameData>().StartLoadID);
            if (id == 1)
                Assert.Equal("CLASSIC STICK", game.Text("LevelChooser/Panel/Title/Label"));
        }
    }

    [Fact]
    public void DataMapLoadsElevenCampaignsWithTheirMapsGoalsAndFighters()
    {
        using (var game = new Game())
        {
            GameModes[] modes = Game.Get<GameData>().GameMode;
            Assert.Equal(Enum.GetValues(typeof(GameModes.Mode)), modes.Select(m => m.currMode).ToArray());
            // There are eleven modes in enum order: the first has five maps and every other mode
            // has three.
            Assert.Equal(new[] { 5, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 }, modes.Select(m => m.listMap.Count));
            MapData map = modes[8].listMap[1];
            Assert.Equal(new[] { 81, 8, 1, 0 }, new[] { map.mapID, map.modeID, map.mapLevel, map.spike });
            Assert.Equal(new[] { 0, 1, 2 }, new[] { map.reqOne.id, map.reqTwo.id, map.reqThree.id });
            Assert.Equal(50, map.reqThree.value);
            Assert.Equal("> 50% health left", map.reqThree.ReqName);
            StickManDesc ogre = map.listPlayer[2];
            Assert.True(map.listPlayer[0].isPlayer && !ogre.isPlayer);
            Assert.Equal("Ogre", ogre.name);
            Assert.Equal(2f, ogre.size);
            Assert.Equal(1.75f, map.listPlayer[1].size);
            Assert.Equal(new[] { 0, 126, 5, 79 }, new[] { ogre.costume, ogre.maxHealth, ogre.difficult, ogre.money });
            Assert.Equal(new Vector2(28, -7), ogre.spawnPosition);
            Assert.Equal(new[] { BaseWeapon.WeaponType.Unarmed, BaseWeapon.WeaponType.Hammer }, new[] { map.listPlayer[3].leftHand, map.listPlayer[3].rightHand });
        }
    }

    [Fact]
    public void ProfileIsSavedAndReadBackAndNewPlayersStartOnTheFirstMap()
    {
        using (var game = new Game())
        {
            Player player = Game.Get<Player>();
            // A fresh profile has mode 0 at 0 and all other modes at 2, and holds one map-star
            // entry.
            Assert.Equal(new[] { 0, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 }, player.modeUnlock);
            Assert.Equal(new[] { "0:0:0.0.0:0:0" }, player.mapStar);
            Assert.Equal(0, player.CheckStarMap(0));
            // Map 1 has no entry yet, so it reports -1, while the first map reports 0.
            Assert.Equal(-1, player.CheckStarMap(1));
            player.gold = 1234;
            player.SetMapStar(0, 2, "1.1.0", 0, 0);
            // The second, lower result for map 0 must not replace "1.1.0", as the read after the
            // restart shows.
            player.SetMapStar(0, 1, "1.0.0", 0, 0);
            player.BuyNewMode(10, 1, 0);
            player.SavePlayerData();
            game.Restart();
            player = Game.Get<Player>();
            Assert.Equal(1234, player.gold);
            Assert.Equal("1.1.0", player.GetMapAchie(0));
            Assert.Equal(0, player.CheckMode(1));
            // Buying mode 1 is expected to open map 10 at 0 stars.
            Assert.Equal(0, player.CheckStarMap(10));
        }
    }

    [Fact]
    public void SimpleJsonReadsMissingKeysAsEmptyNodesAndWritesBack()
    {
        JSONNode node = JSON.Parse("{\"a\": [1, {\"b\": \"x\\\"y\"}], \"n\": 2.5}");
        Assert.Equal(2, node["a"].Count);
        Assert.Equal(2.5, node["n"].AsDouble);
        Assert.Equal("x\"y", node["a"][1]["b"].Value);
        // Missing keys and out-of-range indexes yield empty nodes whose numeric, array and string
        // reads give 0, an empty array and "" rather than throwing.
        Assert.Equal(0, node["missing"].AsInt);
        Assert.Equal(0, node["missing"].AsArray.Count);
        Assert.Equal("", node["a"][7]["b"].Value);
        Assert.Equal("a\\\"b\\n", JSONNode.Escape("a\"b\n"));
        Assert.Equal("{\"s\":\"x\\\"y\"}", JSON.Parse("{\"s\": \"x\\\"y\"}").ToString());
        // Numbers are written back as quoted strings, with spaces inside array brackets.
        Assert.Equal("[ \"1\", \"2\" ]", JSON.Parse("[1,2]").ToString());
        var stream = new MemoryStream();
        JSON.Parse("[\"v\"]").Serialize(new BinaryWriter(stream));
        // The expected bytes are the Array tag, a four-byte little-endian count of 1, the Value
        // tag, then the string with BinaryWriter's one-byte length prefix.
        Assert.Equal(new byte[] { (byte)JSONBinaryTag.Array, 1, 0, 0, 0, (byte)JSONBinaryTag.Value, 1, (byte)'v' }, stream.ToArray());
        // Closing an array with a brace is malformed input and must throw.
        Assert.ThrowsAny<Exception>(() => JSON.Parse("{\"a\": [1, 2}"));
    }
}
