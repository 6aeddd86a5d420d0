/*
 * Loads levels through Play and checks ZombieCreator's setup. Time runs at 20x with the load
 * screen up until the wave comes near. Kills show on the HUD counter. Arena has no end, and
 * per-level totals and delays are clamped or shortened.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelRunsFastUntilItsWaveComesNearThenCountsKills()
    {
        Play.Start("2");
        Assert.Equal(20, Time.timeScale);
        ZombieCreator creator = Play.Find<ZombieCreator>("Spawners");
        Assert.Equal(11, creator.totalZombies);
        Assert.Equal(3.34f, creator.delay, 3);
        Play.Frames(1);
        Assert.Equal(20, Time.timeScale);
        Assert.True(Play.Shown("LoadScreen"));

        // Play.Until fails the test if the speed-up has not ended within its frame limit.
        Play.Until(() => Time.timeScale == 1);
        Assert.False(Play.Shown("LoadScreen"));
        Assert.Equal(8, creator.amountOfZombies);
        int count = creator.aliveZombies.Count;
        Assert.Equal(-2, creator.aliveZombies[count - 2].position.x, 3);
        Assert.Equal(2, creator.aliveZombies[count - 1].position.x, 3);
        // One kill out of eleven must read 1/11 once 20 frames have passed.
        Play.Zombie(0).Death();
        Play.Frames(20);
        Assert.Equal("1/11", Play.Find<Text>("ZombiesLeft").text);
    }

    [Fact]
    public void ArenaHasNoEndAndNoCounter()
    {
        Play.Start("Arena");
        Play.Frames(1);
        // Arena expects a total of 9999999 in place of a level count, with the ZombiesLeft counter
        // hidden.
        Assert.Equal(9999999, Play.Find<ZombieCreator>("Spawners").totalZombies);
        Assert.False(Play.Shown("ZombiesLeft"));
        Assert.Equal("$20", Play.Find<IapGame>("Canvas").BulletCostText[0].text);
    }

    /// <summary>
    /// Builds the least a level needs for ZombieCreator: a Player object and a Spawners creator
    /// wired to a ZombiesLeft text.
    /// </summary>
    static void Tiny()
    {
        new GameObject("Player");
        new GameObject("Spawners").AddComponent<ZombieCreator>().ZombiesLeft = new GameObject("ZombiesLeft").AddComponent<Text>();
    }

    [Fact]
    public void TotalAndDelayAreClampedAndSomeLevelsAreFaster()
    {
        PlayerLoop.Reset();
        SceneManager.Register("24", Tiny);
        SceneManager.Register("45", Tiny);
        SceneManager.LoadScene("24");
        Assert.Equal(1.8f, Play.Find<ZombieCreator>("Spawners").delay);
        SceneManager.LoadScene("45");
        Assert.Equal(100, Play.Find<ZombieCreator>("Spawners").totalZombies);
        Assert.Equal(1.2f, Play.Find<ZombieCreator>("Spawners").delay);
    }
}
