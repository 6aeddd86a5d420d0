/*
 * Plays level 1 or 2 as the player and checks the FPS controller by its results. It covers slot
 * switching, gun, rocket and flame shots, empty ammo, the in-level ammo shop, health, death,
 * revive and untouchable, the win payout and its doubling, settings, translated screens, and
 * panels that close on a timer. Each message goes through Play.Press, which runs one frame after
 * it.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void SlotsInHandChangeAndAGunKillsAndPays()
    {
        Play.Start("1");
        Play.Spawn(0, 9);
        Play.Frames(1);
        FPS player = Play.Find<FPS>("Player");
        // ChangeWeaponVoid takes a slot index, and slot 2 holds weapon 9 by default.
        Play.Press("Player", "ChangeWeaponVoid", 2);
        Assert.True(Play.Shown("Weapon9"));
        Assert.False(Play.Shown("Weapon0"));
        // Slot 1 is empty by default, so weaponNumber stays 9.
        Play.Press("Player", "ChangeWeaponVoid", 1);
        Assert.Equal(9, player.weaponNumber);
        Play.Press("Player", "ChangeWeaponVoid", 0);
        Assert.Equal(0, player.GetComponent<Animator>().GetInteger("ChangeWeapon"));

        // Four shots kill the zombie at (0, 9), leave 26 on the AllAmmo counter and pay 10.
        for (int i = 0; i < 4; i++) Play.Press("Player", "FireVoid");
        Assert.False(Play.Zombie(0).alive);
        Assert.Equal("26", Play.Find<Text>("AllAmmo").text);
        Assert.Equal(1, player.KillCount);
        Assert.Equal(10, player.earnedMoney);
    }

    [Fact]
    public void TheBazookasRocketBlowsUpAtTheZombieAndGoes()
    {
        // The second argument puts weapon 3 in the first slot. Within 30 frames its rocket kills
        // the zombie, and within 60 more the rocket is gone.
        Play.Start("1", 3);
        Play.Spawn(0, 9);
        Play.Frames(1);
        ZombieController zombie = Play.Zombie(0);
        Play.Press("Player", "FireVoid");
        Assert.True(Play.Shown("Rocket(Clone)"));
        Play.Frames(30);
        Assert.False(zombie.alive);
        Assert.Equal(1, Play.Find<FPS>("Player").KillCount);
        Play.Frames(60);
        Assert.False(Play.Shown("Rocket(Clone)"));
    }

    [Fact]
    public void TheFlameBurnsEveryZombieInItWhileFiredAndStopsAfter()
    {
        Play.Start("1", 5);
        Play.Spawn(1, 2);
        Play.Frames(1);
        Play.Press("Untouchable", "UntouchableOn");
        ZombieController first = Play.Zombie(0), second = Play.Spawn(-0.5f, 3);
        Play.Frames(1);
        // Each burst takes 1 health: ten leave the second zombie at 90 and one more at 89.
        // volumeWay is 1 while firing and -1 two frames after.
        for (int i = 0; i < 10; i++) Play.Press("Player", "FireVoid");
        FlamethrowerScript flame = Play.Find<FlamethrowerScript>("Flame");
        Assert.Equal(1, flame.volumeWay);
        Play.Frames(2);
        Assert.Equal(-1, flame.volumeWay);
        Assert.Equal(90, second.health);

        // With the first zombie at 1 health, one burst kills it while the second still loses its
        // point.
        first.health = 1;
        Play.Press("Player", "FireVoid");
        Assert.False(first.alive);
        Assert.Equal(89, second.health);
        Assert.Equal(1, Play.Find<FPS>("Player").KillCount);
    }

    [Fact]
    public void OutOfBulletsShowsPlusAmmoAndFiresNothing()
    {
        Play.Start("1");
        Play.Frames(1);
        FPS player = Play.Find<FPS>("Player");
        // The shot that spends the last bullet shows PlusAmmo. The next shot fires nothing, and
        // the count stays 0.
        player.AllBullets[0] = 1;
        Play.Press("Player", "FireVoid");
        Assert.True(Play.Shown("PlusAmmo"));
        Play.Press("Player", "FireVoid");
        Assert.Equal(0, player.AllBullets[0]);
    }

    [Fact]
    public void AmmoShopPricesByLevelPausesAndSellsThreePacks()
    {
        Play.Start("2");
        Play.Frames(1);
        IapGame shop = Play.Find<IapGame>("Canvas");
        // Level 2 prices the second pack at $70, and opening the shop sets timeScale to 0.
        Assert.Equal("$70", shop.BulletCostText[1].text);
        Play.Press("Canvas", "buyMoreAmmo");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "x15", "x30", "x60" }, new[] { shop.amount1.text, shop.amount2.text, shop.amount3.text });
        // The balance ends at 0, so the three packs cost 230 together. The bullets reach 30 + 15 +
        // 30 + 60, the starting 30 plus each pack's amount.
        Encrypt.SetInt("Money", 230);
        FPS player = Play.Find<FPS>("Player");
        for (int pack = 0; pack < 3; pack++) Play.Press("Canvas", "Buy", pack);
        Assert.Equal(30 + 15 + 30 + 60, player.AllBullets[0]);
        Assert.Equal(0, Play.Money);
        Assert.True(Play.Shown("Bought"));
        // With no money left, a further buy opens IAP. PauseVoid with "ammo" then sets time back
        // to 1.
        Play.Press("Canvas", "Buy", 0);
        Assert.True(Play.Shown("IAP"));
        Play.Press("Player", "PauseVoid", "ammo");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HealthShowsAVignetteAndDeathShowsTheLossOnce()
    {
        Play.Start("1");
        Play.Frames(1);
        FPS player = Play.Find<FPS>("Player");
        // A gain of 3 still reads 5, and a loss of 2 leaves 3 with the vignette2 sprite.
        player.earnedMoney = 30;
        Play.Press("Player", "HealthVoid", 3);
        Assert.Equal(5, player.currentHealthCount);
        Play.Press("Player", "HealthVoid", -2);
        Assert.Equal("vignette2", Play.Find<Image>("Health").sprite.name);
        // A further loss of 3 brings the loss screen. The extra -1 must not pay again: Money is
        // 100 + 30 = 130, and Total shows $30.
        Play.Press("Player", "HealthVoid", -3);
        Play.Press("Player", "HealthVoid", -1);
        Assert.True(Play.Shown("Lose"));
        Assert.False(player.enabled);
        Assert.False(Play.Find<RotateCam>("Player_Rot").enabled);
        Assert.True(Play.Find<ZombieCreator>("Spawners").isPlayerDead);
        Assert.Equal(130, Play.Money);
        Assert.Equal("$30", Play.Find<Text>("Total").text);
    }

    [Fact]
    public void ReviveAdBringsThePlayerBackWithTheWeaponHeld()
    {
        Play.Start("1");
        Play.Frames(1);
        FPS player = Play.Find<FPS>("Player");
        // The player dies holding slot 2, weapon 9, and asks for slot 0 while dead. Revive still
        // brings back weapon 9 at health 5.
        Play.Press("Player", "ChangeWeaponVoid", 2);
        Play.Press("Player", "HealthVoid", -5);
        Play.Press("Player", "ChangeWeaponVoid", 0);
        Play.Press("Canvas", "ShowAdRevive");
        Assert.False(Play.Shown("WinLosePanel"));
        Assert.True(player.enabled && Play.Find<RotateCam>("Player_Rot").enabled);
        Assert.Equal(5, player.currentHealthCount);
        Assert.Equal(9, player.GetComponent<Animator>().GetInteger("ChangeWeapon"));
        Assert.False(Play.Find<ZombieCreator>("Spawners").isPlayerDead);
    }

    [Fact]
    public void UntouchableHoldsHealthUntilTurnedOff()
    {
        Play.Start("1");
        Play.Frames(1);
        FPS player = Play.Find<FPS>("Player");
        Play.Press("Untouchable", "UntouchableOn");
        // While untouchable, a loss of 10 reads 989. Turning it off sets health back to 5 and
        // hides Untouchable.
        Play.Press("Player", "HealthVoid", -10);
        Assert.Equal(989, player.currentHealthCount);
        Play.Press("Untouchable", "UntouchableOff");
        Assert.Equal(5, player.currentHealthCount);
        Assert.False(Play.Shown("Untouchable"));
    }

    [Fact]
    public void KillingEveryZombieOpensTheNextLevelPaysAndTheAdDoublesIt()
    {
        Play.Start("1");
        GameObject player = GameObject.Find("Player");
        ZombieCreator creator = Play.Find<ZombieCreator>("Spawners");
        // Each frame blasts every zombie from the player with RpgBoom 100 until the WinLosePanel
        // appears.
        Play.Until(() =>
        {
            creator.RpgBoom(player, 100);
            return Play.Shown("WinLosePanel");
        });
        Assert.True(Play.Shown("Win"));
        Assert.True(Encrypt.HasKey("Level2"));
        // Winning pays 80 on top of 100, giving 180. The double ad pays those 80 again, giving 260
        // and Total $160, and swaps DoubleReward for Doubled.
        Assert.Equal(180, Play.Money);
        Assert.Equal("$80", Play.Find<Text>("Total").text);

        Play.Press("Canvas", "ShowAdDouble");
        Assert.Equal(260, Play.Money);
        Assert.Equal("$160", Play.Find<Text>("Total").text);
        Assert.False(Play.Shown("DoubleReward"));
        Assert.True(Play.Shown("Doubled"));
    }

    [Fact]
    public void SettingsSwitchMusicAndSetTheViewsSensitivity()
    {
        Play.Start("1");
        Play.Spawn(0, 9);
        Play.Frames(1);
        Play.Press("Canvas", "MusicOnOff");
        Assert.True(AudioListener.pause);
        Assert.Equal("MusicOff", Play.Find<Image>("Music").sprite.name);
        Play.Press("Canvas", "MusicOnOff");
        Assert.False(AudioListener.pause);

        // Setting the slider saves 100 under SensitivitySlider. At that setting, 5 units of Mouse
        // X turn Player_Rot by 10 degrees in one frame.
        Play.Find<Slider>("Sensitivity").value = 100;
        Assert.Equal(100, PlayerPrefs.GetInt("SensitivitySlider"));
        Input.axes["Mouse X"] = 5;
        Play.Frames(1);
        Assert.Equal(10, GameObject.Find("Player_Rot").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void LevelScreensShowATipTranslateGoBackAndRestart()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // A Russian UI culture translates the screens. The finally block restores the culture so
        // later tests keep their language.
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        try
        {
            Play.Start("1");
            Assert.Equal("ЗАГРУЗКА\nподождите", Play.Find<Text>("Loading").text);
            // The tip shown is the one after the saved TipToLevel index.
            Assert.True(Play.Shown("Tip" + (PlayerPrefs.GetInt("TipToLevel") + 1)));
            // restartLevel reloads level 1, and ToMenu returns to a translated menu. SelectLevel's
            // Press from a started level goes back to Menu.
            Play.Press("SelectLevel", "restartLevel");
            Assert.Equal("1", SceneManager.GetActiveScene().name);
            Play.Press("ToMenu", "ToMenu");
            Assert.Equal("ИГРАТЬ", Play.Find<Text>("Play").text);
            Play.Press("Canvas", "StartLoad");
            Play.Press("SelectLevel", "Press");
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void TimedPanelsCloseThemselves()
    {
        Play.Start("1");
        Play.Frames(1);
        // The buy, the revive and UIBlock each start a timed panel. After 100 frames VignetteGreen
        // and Bought's animator are done while UIBlock stays. By 200 more, UIBlock has closed and
        // turned off its Revive object.
        Play.Press("Canvas", "Buy", 0);
        Play.Press("Player", "HealthVoid", -5);
        Play.Press("Canvas", "ShowAdRevive");
        UIBlock block = Play.Find<IapGameMoney>("Canvas").UIBlock.GetComponent<UIBlock>();
        block.gameObject.SetActive(true);
        Play.Frames(100);
        Assert.False(Play.Shown("VignetteGreen"));
        Assert.False(Play.Find<Animator>("Bought").enabled);
        Assert.True(Play.Shown("UIBlock"));
        Play.Frames(200);
        Assert.False(Play.Shown("UIBlock"));
        Assert.False(block.Revive.activeSelf);
    }
}
