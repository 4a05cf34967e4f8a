/*
 * Drives the menu scene. Each test starts from Play.Menu, a relaunch past the first-run tutorial,
 * then clicks panels by object name and checks coins, PlayerPrefs keys and what the panels show. A
 * fresh menu is expected to hold 3000 coins and show fighter 0. Fighters are saved under the keys
 * "0" to "21", where 1 means unlocked. Relaunch rebuilds the menu from saved data, which is how
 * these tests prove that a change was stored. A store purchase succeeds only after
 * UnityPurchasing.PayNextPurchaseForTest.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// Reads the alpha of the named Image, which the grid uses to mark the selected fighter (1)
    /// apart from the others (0.45).
    /// </summary>
    static float Alpha(string name)
    {
        return Find(name).GetComponent<Image>().color.a;
    }

    [Fact]
    public void PickingAnUnlockedFighterOnTheGridSelectsItAndPlaysWithIt()
    {
        Play play = Menu();
        // Fighter 2 is unlocked through its key before the grid opens. Picking it stores
        // indexPlayer 2, brightens its cell and removes its lock.
        PlayerPrefs.SetInt("2", 1);
        play.Do("click FightersButton", "click Char2");
        Assert.Equal(2, PlayerPrefs.GetInt("indexPlayer"));
        Assert.Equal(1, Alpha("Char2"));
        Assert.Equal(0.45f, Alpha("Char0"));
        Assert.Null(Find("Char2Lock"));
        play.Do("click GridPlayButton");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("Fighter2", Fighter.name);
    }

    [Fact]
    public void UnlockingOnTheGridSpendsTheFightersPriceAndAlertsWhenCoinsFallShort()
    {
        Play play = Menu();
        // Starting from 3000 coins, Char1 and then Char2 are each unlocked for 1500. Char3 can
        // then not be paid for, so the alert shows, its lock still reads 1500 and its key stays 0.
        play.Do("click FightersButton", "click Char1");
        Assert.Null(Find("Char1Lock"));
        Assert.Equal(1, PlayerPrefs.GetInt("indexPlayer"));
        Assert.Equal(1500, DataScript.coin);
        play.Do("click Char2", "click Char3");
        Assert.Equal(0, DataScript.coin);
        Assert.NotNull(Find("AlertPanel"));
        Assert.Equal("1500", Text("Char3Lock"));
        Assert.Equal(0, PlayerPrefs.GetInt("3"));
    }

    [Fact]
    public void TheCarouselWrapsAndUnlocksTheShownFighterForItsPrice()
    {
        Play play = Menu();
        // Previous from fighter 0 wraps to fighter 21. Its price of 5000 is above the 3000 held,
        // so the unlock is refused.
        play.Do("click PreviousButton");
        Assert.Equal("Fighter21", Find("CharacterImage").GetComponent<Image>().sprite.name);
        Assert.Equal("5000", Text("UnlockButton"));
        play.Do("click UnlockButton");
        Assert.Equal(0, PlayerPrefs.GetInt("21"));
        Assert.Equal(3000, DataScript.coin);
        // Two clicks of Next land on fighter 1. Unlocking it leaves 0 coins, and the button then
        // shows the fighter's name and can no longer be pressed.
        play.Do("click NextButton", "click NextButton", "click UnlockButton");
        Assert.Equal(CharacterSystem.instance.GetCharName(1), Text("UnlockButton"));
        Assert.False(Pressable("UnlockButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Assert.Equal(0, DataScript.coin);
    }

    [Fact]
    public void StartingAGameIsRefusedForALockedFighter()
    {
        Play play = Menu();
        // Play on the locked fighter 1 stays in scene 0. Once fighter 1 is unlocked, Play loads
        // scene 1 with it as the current id.
        play.Do("click NextButton", "click PlayButton");
        Assert.Equal(0, Application.loadedLevel);
        play.Do("click UnlockButton", "click PlayButton");
        Assert.Contains("scene loaded: 1", play.said);
        Assert.Equal(1, DataScript.Instance.GetCurrentId());
        Assert.Equal("Fighter1", Fighter.name);
    }

    [Fact]
    public void TheFirstRunTutorialLeadsToTheFirstUnlockAndIsNotShownAgain()
    {
        // Without Play.Menu the first-run state holds: the welcome panel shows, and Play and the
        // daily reward button are absent.
        Play play = new Play();
        Assert.NotNull(Find("WelcomePanel"));
        Assert.Null(Find("PlayButton"));
        Assert.Null(Find("DailyRewardButton"));
        // The unlock hint appears only after the fourth Next, at fighter 4. Unlocking that fighter
        // selects it and brings up Play with its hint.
        play.Do("click WelcomeNextButton", "click NextButton", "click NextButton", "click NextButton");
        Assert.Null(Find("UnlockHint"));
        play.Do("click NextButton");
        Assert.NotNull(Find("UnlockHint"));
        Assert.Null(Find("LeftArrowHint"));
        play.Do("click UnlockButton");
        Assert.NotNull(Find("PlayHint"));
        Assert.NotNull(Find("PlayButton"));
        Assert.Equal(4, DataScript.Instance.GetCurrentId());
        // After a relaunch the tutorial is over, and the daily reward button is back.
        play.Relaunch();
        Assert.Null(Find("WelcomePanel"));
        Assert.NotNull(Find("DailyRewardButton"));
    }

    [Fact]
    public void TheDailyRewardPaysOnceADayAndTheNextDayPaysTheNextAmount()
    {
        Play play = Menu();
        // Only the current day can be taken. Day1 pays 100 and disables the reward button, and it
        // stays disabled after a relaunch.
        play.Do("click DailyRewardButton");
        Assert.False(Pressable("Day2"));
        play.Do("click Day1");
        Assert.Equal("You've got 100 coins", Text("ReceiveCoinText"));
        Assert.Equal(3100, DataScript.coin);
        Assert.False(Pressable("DailyRewardButton"));
        play.Relaunch();
        Assert.False(Pressable("DailyRewardButton"));
        // Storing yesterday as the last claim date makes the next relaunch offer day 2. Day 2 pays
        // 300 and moves currentDayReward to 3.
        DateTime yesterday = DateTime.Now.AddDays(-1);
        DailyRewardController.instance.SetTime(yesterday.Day, yesterday.Month, yesterday.Year);
        play.Relaunch().Do("click DailyRewardButton", "click Day2");
        Assert.Equal(3400, DataScript.coin);
        Assert.Equal(3, PlayerPrefs.GetInt("currentDayReward"));
    }

    [Fact]
    public void FreeCoinsPayOnceForLikeAndRateAndForEachRewardedVideo()
    {
        Play play = Menu();
        // Like pays 500 only once and then reads Received. Rate-for-coins also pays 500 once, and
        // a rewarded video pays 300 and disables its button.
        play.Do("click FreeCoinButton", "click LikeButton", "click LikeButton");
        Assert.Contains("open url: https://www.facebook.com/example.page/", play.said);
        Assert.Equal(3500, DataScript.coin);
        Assert.Equal("Received", Text("LikeButton"));
        play.Do("click RateForCoinsButton", "click RateForCoinsButton");
        Assert.Equal(4000, DataScript.coin);
        play.Do("click WatchVideoButton");
        Assert.Contains("ad: rewarded video shown", play.said);
        Assert.Equal(4300, DataScript.coin);
        Assert.False(Pressable("WatchVideoButton"));
    }

    [Fact]
    public void TheShopSellsPotionsItemsAndMaxHealthForCoins()
    {
        Play play = Menu();
        // The totals give the prices: 100 for each potion and 150 for 10 items. That takes 3000
        // down to 2650, potions from 1 to 2 and items from 5 to 15.
        play.Do("click ShopButton", "click BuyHealthButton", "click BuyManaButton", "click BuyItemButton");
        Assert.Equal(2, DataScript.Instance.GetNumItemHealth());
        Assert.Equal(2, DataScript.Instance.GetNumItemMana());
        Assert.Equal(15, DataScript.item);
        Assert.Equal(2650, DataScript.coin);
        // Four clicks buy only three potions, from 2 to 5 for 300 coins, so the test expects five
        // to be the most that can be held.
        play.Do("click BuyHealthButton", "click BuyHealthButton", "click BuyHealthButton", "click BuyHealthButton");
        Assert.Equal(5, DataScript.Instance.GetNumItemHealth());
        Assert.Equal(2350, DataScript.coin);
        // The first upgrade brings max health to 4. With 12650 added, two more reach 6/6, so the
        // three upgrades cost 2350 + 12650 = 15000 in all. The button then reads max and is
        // disabled.
        play.Do("click UpgradeHealthButton");
        Assert.Equal(4, DataScript.Instance.GetCurrentHealth());
        DataScript.Instance.AddRewardCoin(12650);
        play.Do("click UpgradeHealthButton", "click UpgradeHealthButton");
        Assert.Equal("6/6", Text("MaxHealthText"));
        Assert.Equal("max", Text("UpgradeHealthButton"));
        Assert.False(Pressable("UpgradeHealthButton"));
        Assert.Equal(0, DataScript.coin);
    }

    [Fact]
    public void AnUnpaidPurchaseChangesNothing()
    {
        Play play = Menu();
        // With no purchase marked as paid, the store logs the failure and neither the coins nor
        // remove-ads change.
        play.Do("click ShopButton", "click BuyCoinsButton", "click Coins2000Button", "click RemoveAdsButton");
        Assert.Contains("store: purchase of coins_2000 failed, not paid", play.said);
        Assert.Equal(3000, DataScript.coin);
        Assert.False(DataScript.Instance.IsBuyRemoveAds());
    }

    [Fact]
    public void APaidCoinPackAddsItsCoins()
    {
        Play play = Menu();
        play.Do("click ShopButton", "click BuyCoinsButton");
        // Only the next purchase is paid, which is why each paid click below is preceded by its
        // own call.
        UnityPurchasing.PayNextPurchaseForTest();
        play.Do("click Coins5000Button");
        Assert.Equal(3000 + 5000, DataScript.Instance.GetCoin());
    }

    [Fact]
    public void PaidRemoveAdsDoubleCoinAndUnlockAllGiveWhatTheyName()
    {
        Play play = Menu();
        play.Do("click FightersButton", "click GridCloseButton", "click ShopButton", "click BuyCoinsButton");
        UnityPurchasing.PayNextPurchaseForTest();
        // Remove-ads hides the banner and is saved. Double coin sets the multiplier to 2, and
        // unlock all sets all 22 fighter keys to 1 and max health to 6.
        play.Do("click RemoveAdsButton");
        Assert.Contains("ad: banner hidden", play.said);
        Assert.True(DataScript.Instance.IsBuyRemoveAds());
        UnityPurchasing.PayNextPurchaseForTest();
        play.Do("click DoubleCoinButton");
        Assert.Equal(2, DataScript.Instance.mulCoin);
        UnityPurchasing.PayNextPurchaseForTest();
        play.Do("click UnlockAllButton");
        for (int i = 0; i < 22; i++)
        {
            Assert.Equal(1, PlayerPrefs.GetInt(i + ""));
        }
        Assert.Equal(6, DataScript.Instance.GetCurrentHealth());
        // After a relaunch the shop no longer offers remove-ads.
        play.Relaunch().Do("click ShopButton", "click BuyCoinsButton");
        Assert.Null(Find("RemoveAdsButton"));
    }

    [Fact]
    public void EscapeTogglesTheExitPromptOnlyOverTheMainPanelAndYesQuits()
    {
        Play play = Menu();
        // Escape toggles the exit prompt over the main panel. Over settings it opens nothing, and
        // over the fighter grid it closes the grid instead.
        play.Do("key Escape");
        Assert.NotNull(Find("ExitPanel"));
        play.Do("key Escape", "click SettingButton", "key Escape");
        Assert.Null(Find("ExitPanel"));
        play.Do("click SettingCloseButton", "click FightersButton", "key Escape");
        Assert.Null(Find("SelectCharPanel"));
        Assert.Null(Find("ExitPanel"));
        // No closes the prompt. Rate opens the store page, and Yes sets Engine.quitRequested.
        play.Do("key Escape", "click ExitNoButton");
        Assert.Null(Find("ExitPanel"));
        play.Do("click RateButton", "key Escape", "click ExitYesButton");
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=com.example.game", play.said);
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void RandomModeIsSavedAndPicksAnUnlockedFighter()
    {
        Play play = Menu();
        // Random mode is saved and shows as on after a relaunch. With fighter 0 locked and 7
        // unlocked, the grid's Play is expected to start Fighter7.
        play.Do("click SettingButton", "click RandomModeToggle");
        Assert.True(DataScript.Instance.IsEnableRandomMode());
        play.Relaunch().Do("click SettingButton");
        Assert.True(Find("RandomModeToggle").GetComponent<Toggle>().isOn);
        play.Do("click SettingCloseButton", "click FightersButton");
        PlayerPrefs.SetInt("0", 0);
        PlayerPrefs.SetInt("7", 1);
        play.Do("click GridPlayButton");
        Assert.Equal("Fighter7", Fighter.name);
        // Clicking the toggle after another relaunch turns the mode off again.
        play.Relaunch().Do("click SettingButton", "click RandomModeToggle");
        Assert.False(DataScript.Instance.IsEnableRandomMode());
    }

    [Fact]
    public void ResettingSavedDataBringsBackTheFirstRun()
    {
        Play play = Menu();
        // Reset deletes the firstTime key, so the next relaunch shows the welcome panel again.
        play.Do("click SettingButton", "click ResetDataButton");
        Assert.False(PlayerPrefs.HasKey("firstTime"));
        play.Relaunch();
        Assert.NotNull(Find("WelcomePanel"));
        // After firstTime is set back, opening the grid and pressing Space must leave the key in
        // place.
        PlayerPrefs.SetInt("firstTime", 0);
        play.Relaunch().Do("click FightersButton", "key Space");
        Assert.True(PlayerPrefs.HasKey("firstTime"));
    }

    [Fact]
    public void TheLeaderboardSendsTheHighScoreOnceSignedInAndSignInFailingShowsThePopup()
    {
        Play play = Menu();
        // Two Leaderboard clicks are expected to send the saved high score 7 and show the board.
        DataScript.Instance.SaveHiScore(7);
        play.Do("click LeaderboardButton", "click LeaderboardButton");
        Assert.Contains("score 7 sent to best_score", play.said);
        Assert.Contains("leaderboard best_score: best 7", play.said);
        play = Menu();
        // With sign-in refused, the network popup shows, and its OK button closes it.
        Social.refuseSignIn = true;
        play.Do("click LeaderboardButton");
        Assert.NotNull(Find("NetworkPopup"));
        play.Do("click NetworkPopupOkButton");
        Assert.Null(Find("NetworkPopup"));
    }

    [Fact]
    public void HowToPlayLoadsTheTutorialSceneWhoseButtonsDashTheFighter()
    {
        Play play = Menu();
        // How-to-play loads scene 2 and stores howtoplay as 1. Its buttons dash the fighter to x 3
        // and back to 0, and after a relaunch the how-to-play object is absent.
        play.Do("click HowToPlayButton");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("howtoplay"));
        play.Do("click TutorialRightButton", "wait 1");
        Assert.Equal("right", Fighter.currentDirection);
        Assert.Equal(3, Fighter.transform.position.x);
        Assert.Contains("sound: miss", play.said);
        play.Do("click TutorialLeftButton", "wait 1");
        Assert.Equal("left", Fighter.currentDirection);
        Assert.Equal(0, Fighter.transform.position.x);
        play.Relaunch();
        Assert.Null(Find("HowToPlay"));
    }

    [Fact]
    public void CoinsStayOneTotalAcrossEveryWayTheyAreAddedAndSpent()
    {
        // The worked total is 3000 + 500 (like) - 1500 (fighter 1) + 100 (day 1) - 150 (items) =
        // 1950. The static field, GetCoin and the coin text must all agree on it.
        Play play = Menu();
        play.Do("click FreeCoinButton", "click LikeButton", "click FreeCoinCloseButton");
        play.Do("click FightersButton", "click Char1", "click GridCloseButton");
        play.Do("click DailyRewardButton", "click Day1", "click ReceiveOkButton");
        play.Do("click ShopButton", "click BuyItemButton", "click ShopCloseButton");
        Assert.Equal(3000 + 500 - 1500 + 100 - 150, DataScript.coin);
        Assert.Equal(DataScript.coin, DataScript.Instance.GetCoin());
        Assert.Equal(DataScript.coin + "", Text("CoinText"));
    }
}
