/*
 * Checks the rules the game branches on with the same Play driver: the later-run path, drops that
 * must fail, when victory may come, and how much a win pays. Every test starts GamePlay without
 * firstRun and seeds PlayerPrefs through Start's saved pairs.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules the game rests on: the first-run branch, failed drops, when victory may come and what it pays.
/// </summary>
public class RuleTests
{
    [Fact]
    public void LaterRunSkipsTheTutorialAndTheUnlockPanelShowsTheSavedCoins()
    {
        Start("GamePlay", false, ("CoinUnlockPirates", 7));
        Assert.False(Shown("PanelTutorialUnlockCharacter"));
        Do("call UIManager OnClickButtonUnlockCharacter");
        Assert.True(Shown("PanelUnlockCharacter"));
        Assert.Equal("7", Text("TextCoinUnlock"));
        Assert.False(Shown("Knife3"));
        Do("call UIManager OnClickButtonLevel 1", "wait 1.1");
        Assert.False(Shown("PanelTutorial"));
        Assert.Single(Tagged("Enemy"));
    }

    [Fact]
    public void DropsOffTheLanesOrShortOfCoinsPlaceNothing()
    {
        Start("GamePlay");
        // An enemy at (-2, 5) does not make that off-lane point a place to drop. At 10 coins Slot2
        // shows NoBuy, and neither failed drag spends coins, starts a cooldown or leaves an icon
        // away from home.
        Do("call UIManager OnClickButtonLevel 1", "spawn Enemy1 -2 5", "drag Slot1 -2 5");
        Assert.Empty(Tagged("Pirates"));
        Assert.True(Shown("Slot2NoBuy"));
        Do("drag Slot2 -2 0.9");
        Assert.Empty(Tagged("Pirates"));
        Assert.Equal(10, GameManager.Instance.CoinBuyPirates);
        Assert.False(Shown("Slot1Cooldown") || Shown("Slot2Cooldown"));
        Assert.Equal(new Vector3(-6, -4, 0), GameObject.Find("Slot2").transform.position);
    }

    [Fact]
    public void NoVictoryBeforeTheLastSpawnTimeOrWhileEnemiesRemain()
    {
        Start("GamePlay");
        // The first enemy dies at 1.1 s, so the field is empty at 1.9 s, but the schedule is not
        // over; by 3.1 s two more have come, so an empty field alone never wins.
        Do("call UIManager OnClickButtonLevel 1", "wait 1.1");
        KillAll();
        Do("wait 0.8");
        Assert.Empty(Tagged("Enemy"));
        Assert.False(Shown("PanelVictory"));
        Do("wait 1.2");
        Assert.Equal(2, Tagged("Enemy").Length);
        Assert.False(Shown("PanelVictory"));
    }

    [Fact]
    public void VictoryAddsOnlyTheGainOverTheLevelsBest()
    {
        // With a saved best of 3, a win at 100 health pays 100 / 20 = 5 coins, but only the gain
        // of 2 is added to CoinUnlockPirates.
        Start("GamePlay", false, ("0", 3), ("CoinUnlockPirates", 10));
        Do("call UIManager OnClickButtonLevel 1", "wait 3.1");
        KillAll();
        Do("wait 0.1");
        Assert.Equal(5, PlayerPrefs.GetInt("0"));
        Assert.Equal(12, PlayerPrefs.GetInt("CoinUnlockPirates"));
        // The retry is won at 100 − 60 = 40 health, which pays 2, below the best of 3, so neither
        // saved value changes.
        Do("call UIManager OnClickButtonRetryGame", "call Base TakeDamage 60", "wait 3.1");
        KillAll();
        Do("wait 0.1");
        Assert.True(Shown("PanelVictory"));
        Assert.Equal(5, PlayerPrefs.GetInt("0"));
        Assert.Equal(12, PlayerPrefs.GetInt("CoinUnlockPirates"));
    }
}
