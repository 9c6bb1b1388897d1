/*
 * Drives each game feature end to end through the Play helpers. Every test restarts a scene with
 * Start, then feeds text commands through Do: call a method on a named object, wait some seconds,
 * drag a slot to a point, or spawn a prefab at a point. It then reads back console output, saved
 * PlayerPrefs, objects found by name or tag, UI texts, image alphas and singleton fields. Start
 * resets the engine and points the console at a fresh writer, so Output holds only the current
 * test's lines. Unless firstRun is set, Start also pre-saves FirtsPlay, so the tutorial stays
 * hidden.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// One test for each thing the game does, from the menu through the match to its audio.
/// </summary>
public class JobTests
{
    [Fact]
    public void MenuPlaysMusicAndPlayFadesIntoGamePlay()
    {
        Start("MainMenu");
        Assert.Contains("Audio: music MenuMusic", Output.ToString());
        Do("call ButtonPlay OnClickButtonPlay", "wait 0.6");
        Assert.Contains("Audio: effect ClickAudio", Output.ToString());
        // The fade is fully opaque at 0.6 s, but the scene has not changed yet; it changes within
        // the next 0.6 s, so the switch falls between 0.6 and 1.2 s after the click.
        Assert.Equal(1f, Alpha("PanelFade"));
        Assert.Equal("MainMenu", Scenes.Current);
        Do("wait 0.6");
        Assert.Equal("GamePlay", Scenes.Current);
        // Time left stopped by an earlier scene neither stalls the fade nor stays stopped.
        Start("MainMenu");
        Time.timeScale = 0;
        // Waiting 1.2 s covers both 0.6 s halves traced above.
        Do("call ButtonPlay OnClickButtonPlay", "wait 1.2");
        Assert.Equal("GamePlay", Scenes.Current);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SoundButtonMutesAndTintsThenFlipsBack()
    {
        Start("MainMenu");
        // In the menu the sound toggle sits on ButtonPlay; Sound is saved as 1 when muted and 0
        // when audible, and the same value drives both the mute and the 0.3 alpha tint.
        Do("call ButtonPlay OnClickButtonChangeSettingAudio");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(AudioManager.Instance.AudioSource.mute);
        Assert.Equal(0.3f, Alpha("ButtonSound"));
        // The mute carries across the scene load, so the Play click writes no ClickAudio line at
        // all.
        Do("call ButtonPlay OnClickButtonPlay", "wait 1.2", "call UIManager OnClickButtonChangeSettingAudio");
        Assert.DoesNotContain("ClickAudio", Output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(AudioManager.Instance.AudioSource.mute);
        Assert.Equal(1f, Alpha("ButtonSoundGameplay"));
        // Each toggle flips the state, so a second press in GamePlay mutes again and both tinted
        // buttons agree at 0.3.
        Do("call UIManager OnClickButtonChangeSettingAudio");
        Assert.Equal(0.3f, Alpha("ButtonSound"));
        Assert.Equal(0.3f, Alpha("ButtonSoundGameplay"));
    }

    [Fact]
    public void ExitButtonQuits()
    {
        Start("MainMenu");
        Do("call ButtonExit Exit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void FirstRunTutorialEndsWithTheFirstPlacement()
    {
        // Without firstRun, FirtsPlay is left unsaved, so GamePlay takes its tutorial branch,
        // which starts with 2 CoinUnlockPirates.
        Start("GamePlay", firstRun: true);
        Assert.True(Shown("PanelTutorialUnlockCharacter"));
        Assert.Equal(2, PlayerPrefs.GetInt("CoinUnlockPirates"));
        // The tutorial chains panels: unlock opens Knife3, the map button shows level select with
        // Knife2, and level 1 opens PanelTutorial.
        Do("call UIManager OnClickButtonUnlockCharacter");
        Assert.True(Shown("Knife3"));
        Do("call UIManager OnClickButtonMap");
        Assert.True(Shown("PanelSelectLevel") && Shown("Knife2"));
        Do("call UIManager OnClickButtonLevel 1");
        Assert.True(Shown("PanelTutorial"));
        // Reading the tutorial longer than the level's spawn times brings neither enemies nor victory.
        Do("call UIManager OnClickNextTutorial", "wait 5");
        Assert.True(Shown("PanelTutorial2"));
        Assert.Equal("EnemyTutorial(Clone)", Assert.Single(Tagged("Enemy")).name);
        Assert.False(Shown("PanelVictory"));
        // The drop at (-2, 0.9) is on a lane and is the first placement; it closes every tutorial
        // panel and pointer and saves FirtsPlay as 1, so later starts skip the tutorial.
        Do("drag Slot1 -2 0.9");
        foreach (string panel in new[] { "PanelTutorialUnlockCharacter", "Knife3", "PanelTutorialClickMap", "Knife2", "PanelTutorial", "PanelTutorial2" })
            Assert.False(Shown(panel));
        Assert.Equal(1, PlayerPrefs.GetInt("FirtsPlay"));
        // Level 1 has three enemies (its count later drops from 3 to 2), so 3.1 s after the
        // placement four are out: the tutorial enemy plus all three scheduled ones.
        Do("wait 3.1");
        Assert.Equal(4, Tagged("Enemy").Length);
        // KillAll drops a bomb on each enemy; once the last spawn time is past and none remain,
        // victory shows within 0.1 s.
        KillAll();
        Do("wait 0.1");
        Assert.True(Shown("PanelVictory"));
    }

    [Fact]
    public void LevelStartResetsTheMatchAndSpawnsOnSchedule()
    {
        Start("GamePlay");
        // The base takes 60 damage before level 2 starts, so the 100 afterwards proves the start
        // restores health.
        Do("call Base TakeDamage 60", "call UIManager OnClickButtonLevel 2");
        Assert.Equal("12", Text("TextCoinsBuyPirates"));
        Assert.Equal("100", Text("TextMyHealth"));
        Assert.Equal("4", Text("TextCurrentEnemy"));
        Assert.Empty(Tagged("Enemy"));
        // Level 2's schedule puts one enemy out by 1.1 s, two by 2.1 s and all four by 4.1 s.
        Do("wait 1.1");
        Assert.Single(Tagged("Enemy"));
        Do("wait 1");
        Assert.Equal(2, Tagged("Enemy").Length);
        Do("wait 2");
        // Each enemy position must equal one entry of SpawnerEnemys.SpawnPosition exactly.
        Vector3[] spawnPoints = Object.FindObjectOfType<SpawnerEnemys>().SpawnPosition;
        Assert.All(Tagged("Enemy"), enemy => Assert.Contains(enemy.transform.position, spawnPoints));
        Assert.Equal(4, Tagged("Enemy").Length);
    }

    [Fact]
    public void FightingEarnsTwoCoinsASecondButNotWhilePaused()
    {
        Start("GamePlay");
        // Level 1 starts at 10 coins, and 3.1 s of fighting adds two per whole second: 10 + 2 × 3
        // = 16.
        Do("call UIManager OnClickButtonLevel 1", "wait 3.1");
        Assert.Equal("16", Text("TextCoinsBuyPirates"));
        // While paused, the income stops, so the field still holds 16 after 3 more seconds.
        Do("call UIManager OnClickButtonPauseGame", "wait 3");
        Assert.Equal(16, GameManager.Instance.CoinBuyPirates);
    }

    [Fact]
    public void DroppingOnALanePlacesTheCharacterAndStartsTheCooldown()
    {
        Start("GamePlay");
        // The drag ends at y 1.5, off the lane centre, yet Lane2 lights up and the character lands
        // at y 0.9, so placement uses the lane under the pointer rather than the exact drop point.
        Do("call UIManager OnClickButtonLevel 1", "drag Slot1 -2 1.5");
        Assert.Contains("lane lit under the pointer: Lane2", Output.ToString());
        Assert.Equal(new Vector3(-2, 0.9f, 0), Assert.Single(Tagged("Pirates")).transform.position);
        // Slot1's character costs 5, taken from the 10 coins the level starts with.
        Assert.Equal(5, GameManager.Instance.CoinBuyPirates);
        // After the drop, the slot icon returns to its home at (-8, -4).
        Assert.Equal(new Vector3(-8, -4, 0), GameObject.Find("Slot1").transform.position);
        Assert.True(Shown("Slot1Cooldown"));
        // The cooldown slider runs from 1 toward 0: near 1 at once and about 0.5 after 1.5 s, so
        // about 3 s in all, and the overlay is gone by 3.1 s.
        Assert.InRange(GameObject.Find("Slot1Slider").GetComponent<Slider>().value, 0.95f, 1f);
        Do("wait 1.5");
        Assert.InRange(GameObject.Find("Slot1Slider").GetComponent<Slider>().value, 0.45f, 0.55f);
        Do("wait 1.6");
        Assert.False(Shown("Slot1Cooldown"));
    }

    [Fact]
    public void BulletsHitTheFirstEnemyAndBombBulletsAlsoExplode()
    {
        Start("GamePlay");
        // Two Enemy2s share a lane at x 9 and 9.5, and a bullet starts at x 6; only one enemy
        // drops from 20 to 10, and the bullet is removed after its hit.
        Do("spawn Enemy2 9 0.9", "spawn Enemy2 9.5 0.9", "spawn Bullet 6 0.9", "wait 1");
        Assert.Equal(new[] { 10, 20 }, Tagged("Enemy").Select(Health));
        Assert.False(Shown("Bullet(Clone)"));
        // The bomb bullet's hit and blast together leave a single enemy at 10 out of the 10 + 20
        // health, and the bomb bullet is removed as well.
        Do("spawn BombBullet 6 0.9", "wait 1");
        Assert.Equal(10, Health(Assert.Single(Tagged("Enemy"))));
        Assert.False(Shown("BombBullet(Clone)"));
    }

    [Fact]
    public void ExplosionHurtsWhatItTouchesAndPushesSurvivorsForAWhile()
    {
        Start("GamePlay");
        // The blast at (9, 0) reaches an Enemy2 above and an Enemy1 below; Enemy1's 10 health is
        // gone, Enemy2 keeps 10 of 20, and it is pushed from x 9 to about 10.4.
        Do("spawn Enemy2 9 0.9", "spawn Enemy1 9 -1.1", "spawn Explosion 9 0", "wait 0.8");
        GameObject survivor = Assert.Single(Tagged("Enemy"));
        Assert.Equal(10, Health(survivor));
        float x = survivor.transform.position.x;
        Assert.InRange(x, 10.3f, 10.5f);
        Do("wait 0.5");
        // Half a second later x is unchanged, so the push has ended and nothing else moves the
        // survivor in that time.
        Assert.Equal(x, survivor.transform.position.x);
    }

    [Fact]
    public void TimedBombKillsOnTouchOrGoesOffHarmlessly()
    {
        Start("GamePlay");
        // A bomb spawned on an enemy kills it at once and leaves a BombEffect behind.
        Do("spawn Enemy2 9 0.9", "spawn Bomb 9 0.9");
        Assert.Empty(Tagged("Enemy"));
        Assert.True(Shown("BombEffect(Clone)"));
        // A bomb at (0, 0), away from the enemy, goes off between 2.9 and 3.1 s, and its blast
        // does not reach x 9, so that enemy keeps its 20.
        Do("spawn Enemy2 9 0.9", "spawn Bomb 0 0", "wait 2.9");
        Assert.True(Shown("Bomb(Clone)"));
        Do("wait 0.2");
        Assert.False(Shown("Bomb(Clone)"));
        Assert.True(Shown("BombEffect(Clone)"));
        Assert.Equal(20, Health(Assert.Single(Tagged("Enemy"))));
    }

    [Fact]
    public void EnemyDiesAtZeroHealthAndTheCountGoesDown()
    {
        Start("GamePlay");
        // Enemy1 has 10 health: 4 damage leaves 6, and 6 more reaches 0 and removes it, while the
        // shown remaining count drops from 3 to 2.
        Do("call UIManager OnClickButtonLevel 1", "wait 1.1", "call Enemy1(Clone) TakeDamage 4");
        Assert.Equal(6, Health(Assert.Single(Tagged("Enemy"))));
        Do("call Enemy1(Clone) TakeDamage 6");
        Assert.Empty(Tagged("Enemy"));
        Assert.Equal("2", Text("TextCurrentEnemy"));
    }

    [Fact]
    public void BaseHealthStopsAtZeroAndDefeats()
    {
        Start("GamePlay");
        // 100 minus 30 gives 70, which is not yet a defeat.
        Do("call UIManager OnClickButtonLevel 1", "call Base TakeDamage 30");
        Assert.Equal("70", Text("TextMyHealth"));
        Assert.False(Shown("PanelDefeat"));
        // A further 90 would make −20, but health stops at 0, which pauses the match and shows
        // defeat.
        Do("call Base TakeDamage 90");
        Assert.Equal("0", Text("TextMyHealth"));
        Assert.Equal(0, GameManager.Instance.MyCurrentHealth);
        Assert.True(GameManager.Instance.IsPause);
        Assert.True(Shown("PanelDefeat"));
    }

    [Fact]
    public void ClearingTheLevelWinsOncePayingACoinPerTwentyHealth()
    {
        Start("GamePlay");
        // Winning at 70 health pays one coin per 20 health, rounded down: 70 / 20 = 3.5, so 3
        // coins.
        Do("call UIManager OnClickButtonLevel 1", "call Base TakeDamage 30", "wait 3.1");
        KillAll();
        Do("wait 0.1");
        Assert.True(Shown("PanelVictory"));
        Assert.Contains("Ad: an ad was shown", Output.ToString());
        // Level 1's best is saved under key "0", and with no earlier best the whole 3 is also
        // added to CoinUnlockPirates.
        Assert.Equal(3, PlayerPrefs.GetInt("0"));
        Assert.Equal(3, PlayerPrefs.GetInt("CoinUnlockPirates"));
        // The CoinVictory icons appear in turn, the first within 1 s and the third within 4 s,
        // with no fourth for a 3-coin win.
        Do("wait 1");
        Assert.True(Shown("CoinVictory1") && !Shown("CoinVictory2"));
        Do("wait 3");
        Assert.True(Shown("CoinVictory3") && !Shown("CoinVictory4"));
        // Exactly one Victory line is printed, so the seconds after the win do not trigger it
        // again.
        Assert.Single(Output.ToString().Split('\n'), line => line.Trim() == "Victory");
    }

    [Fact]
    public void LevelButtonsShowSavedCoinsUnlockAndWin()
    {
        Start("GamePlay");
        GameObject first = GameObject.Find("ButtonLevel1"), second = GameObject.Find("ButtonLevel2");
        Assert.False(second.GetComponent<Button>().enabled);
        Assert.False(first.transform.GetChild(0).gameObject.activeInHierarchy);
        // Level 2 stays locked until level 1 has a saved best; writing 4 to key "0" and waiting a
        // short moment refreshes both buttons.
        PlayerPrefs.SetInt("0", 4);
        Do("wait 0.02");
        Assert.Equal("4", Text("TextCoinsLevel1"));
        Assert.True(first.transform.GetChild(0).gameObject.activeInHierarchy);
        Assert.True(second.GetComponent<Button>().enabled);
        Assert.True(second.transform.GetChild(1).gameObject.activeInHierarchy);
        Assert.Equal("0", Text("TextCoinsLevel2"));
    }

    [Fact]
    public void PauseStopsTheMatchAndShowsAnAdUntilResume()
    {
        Start("GamePlay");
        Do("call UIManager OnClickButtonLevel 1", "call UIManager OnClickButtonPauseGame");
        Assert.True(Shown("PanelGamePause"));
        Assert.Contains("Ad: an ad was shown", Output.ToString());
        float timer = GameManager.Instance.timer;
        Do("wait 2");
        Assert.Equal(timer, GameManager.Instance.timer);
        Assert.Empty(Tagged("Enemy"));
        // Pausing freezes GameManager.timer and spawning, so after resuming, the first enemy still
        // comes within 1.1 s, as in an unpaused start.
        Do("call UIManager OnClickButtonRusume", "wait 1.1");
        Assert.False(Shown("PanelGamePause"));
        Assert.Single(Tagged("Enemy"));
    }

    [Fact]
    public void RetryClearsTheFieldAndTheOtherButtonsLoadScenes()
    {
        Start("GamePlay");
        // Retry from pause must clear the placed character and the spawned enemy, restore health
        // to 100 and bring timeScale back to 1.
        Do("call UIManager OnClickButtonLevel 2", "drag Slot1 -2 0.9", "wait 1.1", "call Base TakeDamage 30",
            "call UIManager OnClickButtonPauseGame", "call UIManager OnClickButtonRetry");
        Assert.Empty(Tagged("Pirates"));
        Assert.Empty(Tagged("Enemy"));
        Assert.Equal(100, GameManager.Instance.MyCurrentHealth);
        Assert.Equal(1f, Time.timeScale);
        // The level starts over: its texts are reset and only its own four enemies come.
        Assert.Equal("100", Text("TextMyHealth"));
        Assert.Equal("12", Text("TextCoinsBuyPirates"));
        Do("wait 4");
        Assert.Equal(4, Tagged("Enemy").Length);
        // Retry from the defeat panel resets the same texts.
        Do("call Base TakeDamage 100", "call UIManager OnClickButtonRetryGame");
        Assert.False(Shown("PanelDefeat"));
        Assert.Equal("100", Text("TextMyHealth"));
        Assert.Equal("4", Text("TextCurrentEnemy"));
        Assert.Equal("12", Text("TextCoinsBuyPirates"));
        foreach (string button in new[] { "OnClickButtonNext", "OnClickButtonHome" })
        {
            // Next and Home each rebuild the UIManager; once destroyed, the old instance compares
            // equal to null, as Unity objects do, and a new one exists.
            UIManager before = UIManager.Instance;
            Do("call UIManager " + button);
            Assert.True(before == null && UIManager.Instance != null);
            Assert.EndsWith("Audio: music MenuMusic", Output.ToString().Trim());
        }
        Do("call UIManager OnClickBackToMainMenu");
        Assert.Equal("MainMenu", Scenes.Current);
    }

    [Fact]
    public void RotatingItemTurnsClockwiseAtItsSpeed()
    {
        Start("GamePlay");
        Do("wait 2");
        // Read as clockwise, 350 is −10 degrees after 2 s, which is 5 degrees a second.
        Assert.Equal(350f, GameObject.Find("RotatingItem").transform.rotation.eulerAngles.z, 0.1f);
    }

    [Fact]
    public void EveryPlayMethodPlaysItsClipThroughTheOneSourceThatOutlivesLoads()
    {
        Start("MainMenu");
        AudioManager audio = AudioManager.Instance;
        Do("call ButtonPlay OnClickButtonPlay", "wait 1.2");
        Assert.Equal("GamePlay", Scenes.Current);
        // After the load there is only one AudioManager, and it is the menu's instance.
        Assert.Same(audio, Assert.Single(Object.FindObjectsOfType<AudioManager>()));
        // Every public method starting with Play is checked except PlayTakePirart, which needs an
        // argument. The clip name is the rest of the method name; names ending in Music are logged
        // as music and the rest as effects.
        foreach (MethodInfo method in typeof(AudioManager).GetMethods().Where(m => m.Name.StartsWith("Play") && m.Name != "PlayTakePirart"))
        {
            method.Invoke(audio, null);
            string clip = method.Name.Substring(4);
            Assert.EndsWith((clip.EndsWith("Music") ? "music " : "effect ") + clip, Output.ToString().Trim());
        }
        // The number passed to PlayTakePirart is appended to the clip name, so 1 gives
        // TakePirate1.
        audio.PlayTakePirart(1);
        Assert.EndsWith("effect TakePirate1", Output.ToString().Trim());
        audio.NoPlayMusic();
        Assert.False(audio.AudioSource.isPlaying);
    }
}
