/*
 * Runs the menu from a fresh engine and checks what a player meets there. That covers first-run
 * saves, debug keys, the chosen level, the weapon turntable and its three slots, the level map,
 * arena tickets, daily rewards, store and ad payouts, and the interstitial counter. Tests that
 * reload the menu write saves first, because the reload is what reads them.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstRunWritesDefaultsAndALaterLoadKeepsSaves()
    {
        Play.Start();
        Assert.Equal(100, Play.Money);
        Assert.Equal(2, Encrypt.GetInt("Ticket"));
        Assert.True(Encrypt.HasKey("Weapon0") && Encrypt.HasKey("Weapon9"));
        // Slot choices sit in plain PlayerPrefs, not Encrypt. The first slot holds weapon 0, the
        // second is empty as -1, and the third holds weapon 9.
        Assert.Equal(new[] { 0, -1, 9 }, new[] { PlayerPrefs.GetInt("FirstWeapon"), PlayerPrefs.GetInt("SecondWeapon"), PlayerPrefs.GetInt("ThirdWeapon") });
        Assert.Equal("1", Play.Find<MenuController>("Canvas").ChoosenLevel);
        Assert.Equal("$100", Play.Find<Text>("Money").text);

        // The E key pays nothing in a release build. Once Debug.isDebugBuild is set, one frame
        // adds 100, taking 100 to 200.
        Input.heldKeys.Add(KeyCode.E);
        Play.Frames(1);
        Assert.Equal(100, Play.Money);
        Debug.isDebugBuild = true;
        Input.heldKeys.Add(KeyCode.E);
        Play.Frames(1);
        Assert.Equal(200, Play.Money);
        // After the reload, Level3 unlocked makes 3 the chosen level, and Music 0 pauses the
        // AudioListener.
        Encrypt.SetInt("Level3", 1);
        PlayerPrefs.SetInt("Music", 0);
        SceneManager.LoadScene("Menu");
        Play.Frames(1);
        Assert.Equal("$200", Play.Find<Text>("Money").text);
        Assert.Equal("3", Play.Find<MenuController>("Canvas").ChoosenLevel);
        Assert.True(AudioListener.pause);

        // Still in the debug build, D wipes the saves, so Money no longer exists.
        Input.heldKeys.Add(KeyCode.D);
        Play.Frames(1);
        Assert.False(Encrypt.HasKey("Money"));
    }

    [Fact]
    public void TheLevelToLoadFallsBackOneWhenItsSceneIsMissing()
    {
        Play.Start();
        // Level4 is unlocked but no scene 4 is registered, so the menu settles on 3.
        Encrypt.SetInt("Level4", 1);
        SceneManager.LoadScene("Menu");
        Play.Frames(1);
        Assert.Equal("3", Play.Find<MenuController>("Canvas").ChoosenLevel);
    }

    [Fact]
    public void TurntableShowsOneBuyButtonAndStartNeedsAFilledSlot()
    {
        Play.Start();
        MenuController menu = Play.Find<MenuController>("Canvas");
        // The BUY index runs one behind ChoosenWeapon: ChoosenWeapon 1 shows weapon 0. One step
        // back then shows weapon 12.
        Play.Press("Canvas", "NextWeapon");
        Assert.Equal(1, menu.ChoosenWeapon);
        Assert.Equal(0, Play.Find<BUYScript>("BUY").numberOfWeapon);
        Play.Press("Canvas", "PreviousWeapon");
        Assert.Equal(12, Play.Find<BUYScript>("BUY").numberOfWeapon);

        // Closing the first slot stores -1 and hides its button. With the third slot closed as
        // well, every slot is empty and Start is hidden.
        Play.Press("Close (1)", "Close");
        Assert.Equal(-1, PlayerPrefs.GetInt("FirstWeapon"));
        Assert.False(Play.Shown("Close (1)"));
        Play.Press("Close (3)", "Close");
        Assert.False(Play.Shown("StartButton"));
    }

    [Fact]
    public void BuyEquipInUseNoPlaceHandSlotAndShortMoney()
    {
        Play.Start();
        Play.Press("Canvas", "NextWeapon");
        Play.Press("Canvas", "NextWeapon");
        // ChoosenWeapon 2 shows weapon 1, priced $100, which takes the whole starting balance.
        Assert.Equal("BUY $100", Play.Find<Text>("BUY").text);
        Play.Press("BUY", "BuyOrEquip");
        Assert.Equal(0, Play.Money);
        Assert.Equal("EQUIP", Play.Find<Text>("BUY").text);
        // A second press on the owned weapon equips it into the second slot, which then reads 1,
        // and the label turns to "in use".
        Play.Press("BUY", "BuyOrEquip");
        Assert.Equal(1, Play.Find<MenuController>("Canvas").SecondWeapon);
        Assert.Equal("in use", Play.Find<Text>("BUY").text);

        Play.Press("Canvas", "PreviousWeapon");
        Assert.Equal("in use", Play.Find<Text>("BUY").text);
        // Stepping back shows weapon 0, held in the first slot. Closing that slot turns its label
        // back to EQUIP.
        Play.Press("Close (1)", "Close");
        Assert.Equal("EQUIP", Play.Find<Text>("BUY").text);
        // With weapon 4 owned and the slots holding 7, 1 and 9, four steps forward reach weapon 4
        // with no slot free for it.
        Encrypt.SetInt("Weapon4", 1);
        Play.Find<MenuController>("Canvas").FirstWeapon = 7;
        for (int i = 0; i < 4; i++) Play.Press("Canvas", "NextWeapon");
        Assert.Equal("No place", Play.Find<Text>("BUY").text);

        // With weapon 12 owned and the third slot closed, eight more steps reach weapon 12, and
        // one press equips it there.
        Encrypt.SetInt("Weapon12", 1);
        Play.Press("Close (3)", "Close");
        for (int i = 0; i < 8; i++) Play.Press("Canvas", "NextWeapon");
        Play.Press("BUY", "BuyOrEquip");
        Assert.Equal(12, Play.Find<MenuController>("Canvas").ThirdWeapon);

        // Weapon 11 costs $1200 against a balance of 0. Pressing buy therefore opens the IAP panel
        // and leaves it locked.
        Play.Press("Canvas", "PreviousWeapon");
        Play.Press("BUY", "BuyOrEquip");
        Assert.Equal("BUY $1200", Play.Find<Text>("BUY").text);
        Assert.True(Play.Shown("IAP"));
        Assert.False(Encrypt.HasKey("Weapon11"));
    }

    [Fact]
    public void LevelMapOpensOnlyUnlockedLevelsAndPans()
    {
        Play.Start();
        // The map is opened by activating MenuLocations directly. One frame of Mouse X 2 then pans
        // the camera to x 2.
        Play.Find<MenuController>("Canvas").MenuLocations.SetActive(true);
        Transform camera = GameObject.Find("Main Camera").transform;
        Input.axes["Mouse X"] = 2;
        Play.Frames(1);
        Assert.Equal(2, camera.position.x, 3);
        Assert.Equal("Open", Play.Find<MeshRenderer>("Level1").material.name);
        Assert.Equal("Closed", Play.Find<MeshRenderer>("Level2").material.name);

        // Clicking locked Level2 leaves the map up. Clicking Level1 closes it, stops CameraPosMenu
        // and moves the camera to z -4.13.
        Play.Press("Level2", "OnMouseUpAsButton");
        Assert.True(Play.Shown("Level2"));
        Play.Press("Level1", "OnMouseUpAsButton");
        Assert.False(Play.Shown("MenuLocations"));
        Assert.False(Play.Find<CameraPosMenu>("Main Camera").enabled);
        Assert.Equal(-4.13f, camera.position.z, 3);
    }

    [Fact]
    public void ArenaShowsTicketsAndEnteringSpendsOne()
    {
        Play.Start();
        Play.Find<MenuController>("Canvas").MenuLocations.SetActive(true);
        Play.Press("Arena", "OnMouseUpAsButton");
        Assert.Equal("x2", Play.Find<Text>("Tickets").text);
        Assert.False(Play.Shown("PlusMoney"));
        Play.Press("Arena", "ReadyToGo");
        // Entering the arena through Start loads its scene and spends one of the two starting
        // tickets. With none left, the closed case shows instead.
        Play.Press("Canvas", "StartLoad");
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Encrypt.GetInt("Ticket"));

        Encrypt.SetInt("Ticket", 0);
        SceneManager.LoadScene("Menu");
        Play.Frames(1);
        Play.Find<MenuController>("Canvas").MenuLocations.SetActive(true);
        Play.Press("Arena", "OnMouseUpAsButton");
        Assert.True(Play.Shown("CaseClose"));
        Assert.False(Play.Shown("CaseOpen"));
    }

    [Fact]
    public void StartLoadsTheChosenLevelWithTheSlotsInHand()
    {
        Play.Start();
        Play.Press("Canvas", "StartLoad");
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        Assert.True(Play.Shown("Weapon0"));
        Assert.False(Play.Shown("Weapon9"));
    }

    /// <summary>
    /// Fakes the last visits: lastAccess is yesterday, PreviousDate is daysAgo days back, and
    /// streak is the saved visit level. It then reloads the menu so the menu judges them.
    /// </summary>
    static void Visit(int daysAgo, int streak)
    {
        Encrypt.SetInt("lastAccess", DateTime.Now.AddDays(-1).DayOfYear);
        Encrypt.SetInt("PreviousDate", DateTime.Now.AddDays(-daysAgo).DayOfYear);
        Encrypt.SetInt("levelOfVisiting", streak);
        SceneManager.LoadScene("Menu");
        Play.Frames(1);
    }

    [Fact]
    public void DailyStreakPaysMoneyThenATicketAndAsksForARating()
    {
        Play.Start();
        Assert.False(Play.Shown("DailyReward"));
        Visit(1, 1);
        DailyReward daily = Play.Find<DailyReward>("DailyReward");
        // A one-day gap at streak 1 colours panel 1 with WinColor. Collecting adds 200 to the
        // starting 100, giving 300, and opens the rating prompt.
        Assert.Equal(daily.WinColor, daily.Panels[1].color);
        Play.Press("DailyReward", "Collect");
        Assert.Equal(300, Play.Money);
        Assert.True(Play.Shown("Rate"));
        Play.Press("Rate", "Press");
        Assert.False(Play.Shown("Rate"));

        // At streak 4 the reward is a ticket, taking 2 to 3, and money is unchanged.
        Visit(1, 4);
        Play.Press("DailyReward", "Collect");
        Assert.Equal(3, Encrypt.GetInt("Ticket"));
        Assert.Equal(300, Play.Money);
        // A three-day gap shows no panel and sets levelOfVisiting back to 0.
        Visit(3, 4);
        Assert.False(Play.Shown("DailyReward"));
        Assert.Equal(0, Encrypt.GetInt("levelOfVisiting"));
    }

    [Fact]
    public void StoreAnswersUnpaidAndAnApprovedPurchaseIsCreditedOnce()
    {
        Play.Start();
        Play.Press("Canvas", "Buy5k");
        Play.Press("Canvas", "BuyTicket");
        Assert.Equal(100, Play.Money);
        Assert.Equal(2, Encrypt.GetInt("Ticket"));

        // Presses alone pay nothing; payment waits for the store's approval. Approving 5k adds
        // 5000 once, giving 5100, and approving ticket adds one ticket.
        UnityPurchasing.Approve("5k");
        Play.Frames(3);
        Assert.Equal(5100, Play.Money);
        UnityPurchasing.Approve("ticket");
        Play.Frames(60);
        Assert.Equal(3, Encrypt.GetInt("Ticket"));
        Assert.Equal("$5100", Play.Find<Text>("Money").text);
        // The shop's money text follows the saved Money within 60 frames, even when the value is
        // written straight through Encrypt.
        Encrypt.SetInt("Money", 777);
        Play.Frames(60);
        Assert.Equal("$777", Play.Find<IapGame>("Canvas").moneyText[0].text);
    }

    [Fact]
    public void RewardedAdsPayAndOfflineShowsNetworkLost()
    {
        Play.Start();
        // The Canvas ad pays 200, taking 100 to 300, and leaves UIBlock hidden. The RewardedAd
        // pays 100 more. Offline, only NetworkLost appears.
        Play.Press("Canvas", "ShowAd");
        Assert.Equal(300, Play.Money);
        Assert.False(Play.Shown("UIBlock"));
        Play.Press("RewardedAd", "ShowAd");
        Assert.Equal(400, Play.Money);

        Application.internetReachability = NetworkReachability.NotReachable;
        Play.Press("Canvas", "ShowAd");
        Assert.True(Play.Shown("NetworkLost"));
        Assert.Equal(400, Play.Money);
    }

    [Fact]
    public void EveryEighthStartShowsAnInterstitial()
    {
        Play.Start();
        // With the counter at 6, the next menu load shows no ad. The load after it sets AdShowed
        // and resets ShowAd to 0.
        PlayerPrefs.SetInt("ShowAd", 6);
        SceneManager.LoadScene("Menu");
        Play.Frames(1);
        Assert.False(PlayerPrefs.HasKey("AdShowed"));
        SceneManager.LoadScene("Menu");
        Play.Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("ShowAd"));
        Assert.True(PlayerPrefs.HasKey("AdShowed"));
    }
}
