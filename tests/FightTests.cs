/*
 * Exercises the fight scene itself: setup from map data, the waiting phase before Start, joystick
 * control, hits and damage, blocks, held and dropped weapons, bullets, spikes, death, and effects
 * that follow the options. Tests open fights with Game.Fight(loadMode, mode, map) and script them
 * with Game.Do. A command "hit A B" touches A against B, each written as fighter index and part,
 * or as a scene object path. "move" and "move2" push the two joysticks. Results are read back from
 * fighter health, counts of spawned effect objects, the last sound played and Time.timeScale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    [Fact]
    public void LevelBeginsWithTheMapsFightersBehindTheTutorialAndInfoPanel()
    {
        using (var game = new Game())
        {
            // With the tutorial flag on, the TutorialPanel comes up and the InfoPanel stays hidden
            // until it is dismissed.
            GameplayControl control = game.Fight(0, 3, 1, true);
            // The names, health, weapons and money below all come from map 1 of mode 3 in
            // GameData.
            Assert.Equal(new[] { "YOU", "Deputy", "Marshal", "Copper" }, control.fighters.Select(f => f.StickName));
            StickMan deputy = game.Fighter(1);
            Assert.Equal(91, deputy.maxHealth);
            Assert.True(deputy.head.transform.GetChild(3).GetChild(1).gameObject.activeSelf);
            Assert.Equal(BaseWeapon.WeaponType.Baton, deputy.leftWpn.type);
            Assert.Equal(BaseWeapon.WeaponType.Pistol, game.Fighter(2).rightWpn.type);
            AIControl ai = game.Fighter(2).GetComponent<AIControl>();
            Assert.Same(game.Fighter(0).head.transform, ai.target);
            // Fighter 2's AI takes its money from entry 2 of the map's listPlayer, the same index
            // as the fighter.
            Assert.Equal(Game.Get<GameData>().GameMode[3].listMap[1].listPlayer[2].money, ai.money);
            Assert.Null(game.Fighter(0).GetComponent<AIControl>());
            Assert.Null(game.Find("SideSpikes"));
            Assert.NotNull(game.Find("UI/TutorialPanel"));
            Assert.Null(game.Find("UI/InfoPanel"));
            // DontShowAgain clears isOpenTut and brings up the InfoPanel.
            game.Do("click UI/TutorialPanel/DontShowAgain");
            Assert.False(Game.Get<GameOptions>().isOpenTut);
            // Map index 1 is shown as LEVEL 2.
            Assert.Equal("STICK OF LAW LEVEL 2", game.Text("UI/InfoPanel/Title"));
            Assert.Equal("Don't use any booster", game.Text("UI/InfoPanel/Goal2"));
            Vector3 enemy = deputy.head.transform.position;
            // Before Start the fight waits: after 2 s no bullet exists, the deputy has not moved
            // and the music is silent.
            game.Do("wait 2");
            Assert.True(control.isWaiting);
            Assert.Equal(0, game.Count("Bullet(Clone)"));
            Assert.Equal(enemy, deputy.head.transform.position);
            Assert.False(game.Find("MusicBox").GetComponent<AudioSource>().isPlaying);
            // By 1.1 s after Start, fighter 2's pistol has fired at least once.
            game.Do("click UI/InfoPanel/Start", "wait 1.1");
            Assert.False(control.isWaiting);
            Assert.True(game.Count("Bullet(Clone)") >= 1);
            Assert.NotEqual(enemy, deputy.head.transform.position);
            Assert.True(game.Find("MusicBox").GetComponent<AudioSource>().isPlaying);
        }
    }

    [Fact]
    public void MapSpikeValueShowsItsSpikeSet()
    {
        using (var game = new Game())
        {
            game.Fight(0, 7, 1);
            // On map 1 of mode 7, the spike value brings up only TopBottomSpikes; the other two
            // sets are absent.
            Assert.Equal(new[] { false, true, false }, new[] { "SideSpikes", "TopBottomSpikes", "FullSpikes" }.Select(s => game.Find(s) != null));
        }
    }

    [Fact]
    public void EndlessAndVersusStartAtOnce()
    {
        using (var game = new Game())
        {
            // Endless skips the waiting phase and starts with a single enemy.
            GameplayControl control = game.Fight(1);
            Assert.False(control.isWaiting);
            Assert.Equal(new[] { "YOU", "Bob" }, control.fighters.Select(f => f.StickName));
            // Bob, 20 above the player with nothing else near, holds his height, then drifts up in the
            // wait that the check on frame 120 starts.
            Transform bob = game.Fighter(1).head.transform;
            while (Time.frameCount < 100) Engine.Frame();
            // The loops step single engine frames up to fixed frame counts, so the samples land on
            // either side of frame 120.
            float height = bob.position.y;
            while (Time.frameCount < 118) Engine.Frame();
            Assert.InRange(bob.position.y, height - 0.5f, height + 0.5f);
            while (Time.frameCount < 175) Engine.Frame();
            Assert.True(bob.position.y > height + 20);
            Assert.Null(game.Find("UI/TutorialPanel"));
            // Loading the menu scene directly returns to the menu; the 0.1 s wait lets it load
            // before the clicks.
            Application.LoadLevel("Menu");
            game.Do("wait 0.1", "click StartMenu/TwoPlayers", "click TwoPlayersVersus/Play", "wait 0.6");
            control = GameplayControl.instance;
            Assert.False(control.isWaiting);
            // In versus both fighters are players, and fighter 1 has no AIControl.
            Assert.True(game.Fighter(0).isPlayer && game.Fighter(1).isPlayer);
            Assert.Null(game.Fighter(1).GetComponent<AIControl>());
        }
    }

    [Fact]
    public void JoystickPushesTheHeadWhileFightingButNotWhileStunnedOrDead()
    {
        using (var game = new Game())
        {
            game.Fight(0);
            // The joystick starts on the left at x -50; the options test moves it to 50.
            Assert.Equal(-50, game.Find("UI/Joystick").transform.position.x);
            StickMan player = game.Fighter(0);
            float x = player.head.transform.position.x;
            // Pushing before Start does not move the player.
            game.Do("move 1 0", "wait 1");
            Assert.Equal(x, player.head.transform.position.x);
            game.Do("click UI/InfoPanel/Start", "wait 1");
            Assert.True(player.head.transform.position.x > x + 10);
            // afftergethit stuns the player. With velocity zeroed, the joystick has no effect 0.5
            // s later but pushes again by 1.1 s.
            player.afftergethit();
            player.head.rigidbody.velocity = Vector3.zero;
            game.Do("wait 0.5");
            Assert.Equal(0, player.head.rigidbody.velocity.x);
            game.Do("wait 0.6");
            Assert.True(player.head.rigidbody.velocity.x > 0);
            // A fighter marked dead is not pushed by the joystick.
            player.isAlive = false;
            player.head.rigidbody.velocity = Vector3.zero;
            game.Do("wait 0.2");
            Assert.Equal(0, player.head.rigidbody.velocity.x);
        }
    }

    [Fact]
    public void SecondJoystickDrivesPlayerTwoInVersus()
    {
        using (var game = new Game())
        {
            game.Do("click StartMenu/TwoPlayers", "click TwoPlayersVersus/Play", "wait 1");
            float x1 = game.Fighter(0).head.transform.position.x, x2 = game.Fighter(1).head.transform.position.x;
            // move2 drives fighter 1 only, and fighter 0 stays where it was.
            game.Do("move2 -1 0", "wait 1");
            Assert.True(game.Fighter(1).head.transform.position.x < x2 - 10);
            Assert.Equal(x1, game.Fighter(0).head.transform.position.x);
        }
    }

    [Fact]
    public void BodyHitDamagesTheHitPartsFighterWithEffects()
    {
        using (var game = new Game())
        {
            GameplayControl control = game.Fight(0);
            game.Do("click UI/InfoPanel/Start");
            StickMan enemy = game.Fighter(1);
            game.Do("hit 0.DownArmR 1.Head");
            // A head punch takes this enemy from 50 to 40.
            Assert.Equal(40, enemy.currentHealth);
            Assert.Contains(game.Do("show"), l => l == "HitText(Clone) \"Head Punch\"");
            Assert.Equal(1, game.Count("Blood(Clone)"));
            Assert.Equal("Punch", control.soundSource.lastPlayed.name);
            // A hit slows time to 0.25. It is back at 1 by 1.5 s later, when the hit text is also
            // gone.
            Assert.Equal(0.25f, Time.timeScale);
            // The striking fighter is flagged too.
            Assert.True(game.Fighter(0).isgethit);
            Color32 life = enemy.lifeMesh[0].GetComponent<Renderer>().material.color;
            Assert.Equal((Color32)Color.Lerp(Color.red, new Color32(0x96, 0x96, 0x96, 255), 0.8f), life);
            game.Do("wait 1.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(0, game.Count("HitText(Clone)"));
            // With buffHit at 2, the leg hit takes 20, from 40 to 20, and uses up one buff.
            game.Fighter(0).buffHit = 2;
            game.Do("wait 1", "hit 0.DownLegL 1.Spine1");
            Assert.Equal(20, enemy.currentHealth);
            Assert.Equal(1, game.Fighter(0).buffHit);
        }
    }

    [Fact]
    public void StrikingPartsBlockAndEnemiesNeverHurtEachOther()
    {
        using (var game = new Game())
        {
            GameplayControl control = game.Fight(0);
            game.Do("click UI/InfoPanel/Start", "hit 0.DownArmR 1.DownArmL");
            // Arm against arm counts as a block: neither side loses health, and a Block sound and
            // one smoke effect follow.
            Assert.Equal(50, game.Fighter(1).currentHealth);
            Assert.Equal(100, game.Fighter(0).currentHealth);
            Assert.Equal("Block", control.soundSource.lastPlayed.name);
            Assert.Equal(1, game.Count("Smoke(Clone)"));
            // One enemy striking another leaves its health at 50.
            game.Do("hit 1.DownArmR 2.Head");
            Assert.Equal(50, game.Fighter(2).currentHealth);
            game.Fighter(1).DoDie();
            // Hitting a fighter already dead plays the Death sound and shows no hit text.
            game.Do("hit 0.DownArmR 1.Head");
            Assert.Equal("Death", control.soundSource.lastPlayed.name);
            Assert.Equal(0, game.Count("HitText(Clone)"));
        }
    }

    [Fact]
    public void HeldWeaponHitsAndAHeadHitDropsReleasableWeaponsForPickUp()
    {
        using (var game = new Game())
        {
            GameplayControl control = game.Fight(0, 2, 0);
            game.Do("click UI/InfoPanel/Start");
            StickMan enemy = game.Fighter(1);
            BaseWeapon sword = enemy.rightWpn;
            // Fighter 0's held weapon strikes the head, showing "Head Slash" and playing the Sword
            // sound. The head hit knocks the enemy's sword loose.
            game.Do("hit 0.right 1.Head");
            Assert.Equal(64, enemy.currentHealth);
            Assert.Contains(game.Do("show"), l => l == "HitText(Clone) \"Head Slash\"");
            Assert.Equal("Sword", control.soundSource.lastPlayed.name);
            Assert.Null(enemy.rightWpn);
            Assert.Null(sword.transform.parent);
            // After 1 s, touching the loose sword with fighter 0's empty left arm picks it up and
            // parents it to that arm.
            game.Do("wait 1", "hit 0.DownArmL Sword(Clone)");
            Assert.Same(sword, game.Fighter(0).leftWpn);
            Assert.Same(game.Fighter(0).downArmL.transform, sword.transform.parent);
        }
    }

    [Fact]
    public void BoxingGlovesStayOnAHeadHit()
    {
        using (var game = new Game())
        {
            game.Fight(0, 9, 0);
            game.Do("click UI/InfoPanel/Start", "hit 0.left 1.Head");
            // Unlike the sword, a boxing glove stays in the enemy's hand after a head hit.
            Assert.True(game.Fighter(1).currentHealth < game.Fighter(1).maxHealth);
            Assert.Equal(BaseWeapon.WeaponType.Boxing, game.Fighter(1).leftWpn.type);
        }
    }

    [Fact]
    public void PistolBulletDamagesAndIsRemoved()
    {
        using (var game = new Game())
        {
            game.Fight(0, 3, 1);
            // By 1.05 s after Start, the pistol has fired a moving bullet.
            game.Do("click UI/InfoPanel/Start", "wait 1.05");
            GameObject bullet = game.Find("Bullet(Clone)");
            Assert.True(bullet.GetComponent<Rigidbody>().velocity.magnitude > 0);
            // The bullet takes 10 from the player, from 100 to 90, and is destroyed, which Unity's
            // destroyed-object check reports as false.
            game.Do("hit Bullet(Clone) 0.Spine1");
            Assert.Equal(90, game.Fighter(0).currentHealth);
            Assert.False(bullet);
        }
    }

    [Fact]
    public void SpikesHurtAndPushUntilTheEndAndDeathUnjointsDropsAndRemovesTheBody()
    {
        using (var game = new Game())
        {
            GameplayControl control = game.Fight(0, 7, 0);
            game.Do("click UI/InfoPanel/Start");
            StickMan enemy = game.Fighter(2);
            Vector3 head = enemy.head.transform.position;
            BaseWeapon weapon = enemy.rightWpn;
            // The right spikes take 5, push the head left and drop the enemy's weapon.
            game.Do("hit SideSpikes/Right 2.Head", "wait 0.1");
            Assert.Equal(enemy.maxHealth - 5, enemy.currentHealth);
            Assert.True(enemy.head.transform.position.x < head.x);
            Assert.Null(weapon.transform.parent);
            enemy.currentHealth = 5;
            // After 0.5 s a second spike hit at 5 health kills. The spine joint is removed and the
            // kill is counted.
            game.Do("wait 0.5", "hit SideSpikes/Right 2.Spine1");
            Assert.False(enemy.isAlive);
            Assert.Null(enemy.spine1.GetComponent<Joint>());
            Assert.Equal("1", game.Text("UI/Hud/Kills/Value"));
            // About 4 s after death the body is removed from the scene.
            game.Do("wait 4.1");
            Assert.False(enemy);
            game.Fighter(1).DoDie();
            Assert.True(control.isEndGame);
            float hp = game.Fighter(0).currentHealth;
            // Once the fight has ended, spikes no longer hurt the player.
            game.Do("hit SideSpikes/Left 0.Head");
            Assert.Equal(hp, game.Fighter(0).currentHealth);
        }
    }

    [Fact]
    public void EffectsFollowTheOptionsAndTheSceneShowsTextsMusicAndGrid()
    {
        using (var game = new Game())
        {
            GameOptions options = Game.Get<GameOptions>();
            options.isOnParticle = false;
            options.isOnSound = false;
            // Language 3 shows the Russian labels, particles off stops blood, and sound off leaves
            // no sound played.
            options.setlanguage(3);
            GameplayControl control = game.Fight(0);
            Assert.Equal("Время:", game.Text("UI/Hud/Time"));
            Assert.Equal("СТАРТ", game.Text("UI/InfoPanel/Start"));
            Assert.Equal(202, GL.lineCount);
            game.Do("click UI/InfoPanel/Start", "hit 0.DownArmR 1.Head");
            Assert.Equal(40, game.Fighter(1).currentHealth);
            Assert.Equal(0, game.Count("Blood(Clone)"));
            Assert.Null(control.soundSource.lastPlayed);
            AudioSource music = game.Find("MusicBox").GetComponent<AudioSource>();
            Assert.Equal("Track2", music.clip.name);
            // The music switches from Track2 to Track3 after 10.1 s. With music turned off,
            // nothing plays after the next 10.1 s.
            game.Do("wait 10.1");
            Assert.Equal("Track3", music.clip.name);
            options.isOnMusic = false;
            game.Do("wait 10.1");
            Assert.False(music.isPlaying);
        }
    }
}
