/*
 * Builds the menu scene in code. It creates service and loader objects, a Menu object that carries
 * the menu, screen, tutorial, carousel and daily-reward scripts, and a Canvas whose panels hold
 * the buttons that call those scripts. Every panel directly under the canvas except the main one
 * is created inactive and is stored in the script field that opens it. Chained assignments often
 * give one object to two scripts, so both act on the same instance. Closures inside loops copy the
 * loop counter, because a for loop's variable is shared by all its iterations.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The fighter count is shared by both scenes: 22 carousel entries, grid cells and game
    /// fighters, with indexes 0 to 21.
    /// </summary>
    const int Fighters = 22;

    /// <summary>Scene 0: the menu, with every menu script.</summary>
    static void BuildMenu()
    {
        Common();
        Make("GameService").AddComponent<GameService>().leaderboardId = "best_score";
        Make("Misc").AddComponent<XML>();
        Make("Popup").AddComponent<Popup>();
        GameObject loader = Make("Loader");
        loader.AddComponent<TestLoadSaveData>();
        loader.AddComponent<HideBannerOnFirstLoad>();
        // One sprite array is shared by the carousel, the selected-fighter icon, the grid's large
        // image and the grid icons.
        Sprite[] fighters = Sprites("Fighter", Fighters);

        GameObject menu = Make("Menu");
        MenuControler controler = menu.AddComponent<MenuControler>();
        MenuScreenScript screen = menu.AddComponent<MenuScreenScript>();
        TutorialStateMachine tutorial = menu.AddComponent<TutorialStateMachine>();
        CharacterSystem carousel = menu.AddComponent<CharacterSystem>();
        GameObject canvas = Make("Canvas");

        // Main panel: the carousel of fighters and the menu buttons.
        GameObject main = controler.mainPanel = Make("MainPanel", canvas);
        controler.coinTxts = new[] { Label("CoinText", main, "") };
        // The same object is the tutorial's button group and the parent of the menu buttons.
        GameObject buttons = tutorial.buttonGroup = Make("ButtonGroup", main);
        Press("PlayButton", buttons, screen.StartGame, "Play");
        Press("FightersButton", buttons, controler.ShowSelectCharPanel, "Fighters");
        Press("ShopButton", buttons, controler.OpenShop, "Shop");
        Press("SettingButton", buttons, controler.OpenSetting, "Settings");
        Press("FreeCoinButton", buttons, controler.ShowFreeCoinPanel, "Free coins");
        Press("LeaderboardButton", buttons, screen.ShowLeaderBoard, "Leaderboard");
        Press("RateButton", buttons, controler.Rate, "Rate");
        Press("RateUsButton", buttons, screen.Rate, "Rate us");
        // maxId is the last index, 21, one less than numChar.
        carousel.maxId = Fighters - 1;
        carousel.numChar = Fighters;
        carousel.sprites = fighters;
        carousel.characterImage = Make("CharacterImage", main).AddComponent<Image>();
        Press("PreviousButton", main, carousel.Previous, "<");
        Press("NextButton", main, carousel.Next, ">");
        carousel.unlockButton = Press("UnlockButton", main, carousel.Unlock, "");
        carousel.unlockBtnText = carousel.unlockButton.GetComponent<Text>();
        CharIcon icon = Make("SelectedFighterIcon", main).AddComponent<CharIcon>();
        icon.img = icon.gameObject.AddComponent<Image>();
        icon.charSprites = fighters;
        // HowToPlay is the panel and also holds its own TutorialButton, whose tutorialPanel points
        // back at it.
        GameObject howToPlay = controler.howToPlay = Make("HowToPlay", main);
        TutorialButton howToPlayButton = howToPlay.AddComponent<TutorialButton>();
        howToPlayButton.tutorialPanel = howToPlay;
        // The button is given scene number 2 to load.
        howToPlayButton.tutorialSenceNumber = 2;
        Press("HowToPlayButton", howToPlay, howToPlayButton.ShowTutorial, "How to play");

        // Daily reward: the button, the scroll of seven days and the panel that tells the coins.
        DailyRewardController daily = menu.AddComponent<DailyRewardController>();
        GameObject scroll = daily.scrollRewardPanel = Make("DailyRewardScroll", canvas, false);
        // Seven buttons, one per day, stored at index day - 1.
        daily.dayButtons = new Button[7];
        for (int day = 1; day <= 7; day++)
        {
            // Each lambda gets its own copy of the day. Without it, every button would pass 8, the
            // counter's value after the loop. The label is built right away, so it can use day
            // directly.
            int d = day;
            Button dayButton = daily.dayButtons[day - 1] = Press("Day" + day, scroll, () => daily.ButtonRewardClick(d), "Day " + day + ": " + daily.GetDailyRewardCoin(day));
            // Day buttons start non-interactable and with their animators off.
            dayButton.interactable = false;
            dayButton.gameObject.AddComponent<Animator>().enabled = false;
        }
        GameObject receive = daily.receivePanel = Make("ReceiveRewardPanel", canvas, false);
        ReceiveRewardPanel receivePanel = receive.AddComponent<ReceiveRewardPanel>();
        daily.receiveCoinText = Label("ReceiveCoinText", receive, "");
        Press("ReceiveOkButton", receive, receivePanel.GetReward, "OK");
        Press("ReceiveCloseButton", receive, receivePanel.Hide, "Close");
        // This button is built by hand rather than through Press: a Text, an Animator and the
        // DailyRewardButton come first, then the Button whose listener is GetReward.
        GameObject dailyButton = tutorial.dailyRewardBtn = Make("DailyRewardButton", main);
        dailyButton.AddComponent<Text>().text = "Daily reward";
        dailyButton.AddComponent<Animator>();
        DailyRewardButton dailyReward = dailyButton.AddComponent<DailyRewardButton>();
        dailyReward.scrollDailyRewardPanel = scroll;
        dailyButton.AddComponent<Button>().onClick.AddListener(dailyReward.GetReward);

        // First-run tutorial.
        tutorial.welcomePanel = Make("WelcomePanel", canvas, false);
        Label("WelcomeText", tutorial.welcomePanel, "Welcome, fighter!");
        // The welcome and unlock hints advance with Next, the change-fighter hint has no button of
        // its own, and the play hint ends the tutorial with FinishTutorial.
        Press("WelcomeNextButton", tutorial.welcomePanel, tutorial.Next, "Next");
        tutorial.howToChangeCharacterGroup = Make("ChangeFighterHint", canvas, false);
        Label("ChangeFighterText", tutorial.howToChangeCharacterGroup, "Press the arrows to see the fighters");
        tutorial.howToChangeCharacterLeftArrow = Label("LeftArrowHint", tutorial.howToChangeCharacterGroup, "<-").gameObject;
        tutorial.howToUnlockGroup = Make("UnlockHint", canvas, false);
        Label("UnlockHintText", tutorial.howToUnlockGroup, "Press the price to unlock the fighter");
        Press("UnlockHintNextButton", tutorial.howToUnlockGroup, tutorial.Next, "Next");
        tutorial.howToPlayGroup = Make("PlayHint", canvas, false);
        Label("PlayHintText", tutorial.howToPlayGroup, "Press Play to fight");
        Press("PlayHintOkButton", tutorial.howToPlayGroup, tutorial.FinishTutorial, "OK");

        // The grid of fighters.
        GameObject grid = controler.selectCharPanel = Make("SelectCharPanel", canvas, false);
        CharSelectionControler selection = grid.AddComponent<CharSelectionControler>();
        SelectCharControler selectChar = grid.AddComponent<SelectCharControler>();
        selectChar.chars = fighters;
        // One Image serves both grid scripts: the chained assignment stores the same component in
        // selectChar.charIcon and selection.sprite.
        selectChar.charIcon = selection.sprite = Make("GridFighterImage", grid).AddComponent<Image>();
        selection.icons = fighters;
        selection.charButtons = new CharButton[Fighters];
        for (int i = 0; i < Fighters; i++)
        {
            GameObject cell = Make("Char" + i, grid);
            // Each cell's CharButton is stored at its own index and handles the cell's Button
            // click; indexOfChar ties it to the matching sprite.
            CharButton charButton = selection.charButtons[i] = cell.AddComponent<CharButton>();
            cell.AddComponent<Button>().onClick.AddListener(charButton.Click);
            charButton.indexOfChar = i;
            charButton.backgroundImg = cell.AddComponent<Image>();
            charButton.charIcon = Make("Char" + i + "Icon", cell).AddComponent<Image>();
            charButton.lockBtn = Make("Char" + i + "Lock", cell);
            charButton.priceInfo = charButton.lockBtn.AddComponent<Text>();
        }
        Press("GridPlayButton", grid, selection.Play, "Play");
        Press("GridCloseButton", grid, controler.HideSelectCharPanel, "Close");

        // Free coins.
        GameObject free = controler.freeCoinPanel = Make("FreeCoinPanel", canvas, false);
        FreeCoinPanel freeCoin = free.AddComponent<FreeCoinPanel>();
        freeCoin.fanpageUrl = "https://www.facebook.com/example.page/";
        freeCoin.appUrl = "https://play.google.com/store/apps/details?id=com.example.game";
        // Liking and rating each pay 500; these amounts are set here on the panel, apart from the
        // button labels.
        freeCoin.likeReward = 500;
        freeCoin.rateReward = 500;
        freeCoin.watchBtn = Press("WatchVideoButton", free, freeCoin.RewardBtnClick, "Watch a video: 300");
        freeCoin.likeCoinTxt = Press("LikeButton", free, freeCoin.LikeBtnClick, "Like: 500").GetComponent<Text>();
        freeCoin.rateCoinTxt = Press("RateForCoinsButton", free, freeCoin.RateBtnClick, "Rate: 500").GetComponent<Text>();
        Press("FreeCoinCloseButton", free, controler.HideFreeCoinPanel, "Close");

        // Shop: potions, throwing items and the max-health upgrade.
        GameObject shopPanel = controler.shopPanel = Make("ShopPanel", canvas, false);
        ShopScript shop = shopPanel.AddComponent<ShopScript>();
        // Each count label belongs to its own script on the shop panel: coins, health potions,
        // mana potions and throwing items.
        shopPanel.AddComponent<CoinScript>().numCoin = Label("ShopCoinText", shopPanel, "");
        shopPanel.AddComponent<HealthScript>().numHealth = Label("HealthPotions", shopPanel, "");
        shopPanel.AddComponent<ManaScript>().numMana = Label("ManaPotions", shopPanel, "");
        shopPanel.AddComponent<ItemInShopScript>().numItem = Label("ThrowItems", shopPanel, "");
        Press("BuyHealthButton", shopPanel, shop.BuyHealth, "Health potion: 100");
        Press("BuyManaButton", shopPanel, shop.BuyMana, "Mana potion: 100");
        Press("BuyItemButton", shopPanel, shop.BuyItem, "10 throwing items: 150");
        shop.currentHealthText = Label("MaxHealthText", shopPanel, "");
        shop.black = Make("MaxHealthBar", shopPanel).AddComponent<Image>();
        shop.upgradeBtn = Press("UpgradeHealthButton", shopPanel, shop.UpgradeHealth, "Upgrade");
        shop.priceText = Label("UpgradePriceText", shopPanel, "");
        Press("BuyCoinsButton", shopPanel, controler.OpenBuyCoinPanel, "Buy coins");
        Press("ShopCloseButton", shopPanel, controler.CloseShop, "Close");

        // Buying with money.
        GameObject buyCoin = controler.buyCoinPanel = Make("BuyCoinPanel", canvas, false);
        UnityIAP store = buyCoin.AddComponent<UnityIAP>();
        InappPurchasesManager purchases = buyCoin.AddComponent<InappPurchasesManager>();
        // The product ids and button names are parallel arrays matched by index.
        string[] products = { "remove_ads", "double_coin", "unlock_all", "coins_2000", "coins_5000", "coins_10000", "coins_20000", "coins_50000" };
        string[] productButtons = { "RemoveAdsButton", "DoubleCoinButton", "UnlockAllButton", "Coins2000Button", "Coins5000Button", "Coins10000Button", "Coins20000Button", "Coins50000Button" };
        // Both scripts get the same array object, not two copies.
        store.idItem = purchases.idItem = products;
        for (int i = 0; i < products.Length; i++)
        {
            // A copy of the index, for the same reason as the day buttons: each buy button must
            // pass its own product number.
            int index = i;
            Button product = Press(productButtons[i], buyCoin, () => store.BuyItem(index), products[i]);
            // The ?? keeps the first value assigned, so if the field starts empty it ends up
            // holding RemoveAdsButton, and later products do not replace it. Both scripts get the
            // same object.
            store.removeAdsButton = purchases.removeAdsButton = store.removeAdsButton ?? product.gameObject;
        }
        Press("BuyCoinCloseButton", buyCoin, controler.CloseBuyCoinPanel, "Close");
        controler.buyCoinErr = Make("BuyCoinErrorPanel", canvas, false);
        Label("BuyCoinErrorText", controler.buyCoinErr, "The store cannot be reached");
        Press("BuyCoinErrorOkButton", controler.buyCoinErr, controler.HideBuyCoinErr, "OK");

        // Settings.
        GameObject setting = controler.settingPanel = Make("SettingPanel", canvas, false);
        GameObject random = Make("RandomModeToggle", setting);
        random.AddComponent<Text>().text = "Random fighter";
        TogleRandomMode randomMode = random.AddComponent<TogleRandomMode>();
        randomMode.togle = random.AddComponent<Toggle>();
        // The listener ignores the new value and always calls TogleClick.
        randomMode.togle.onValueChanged.AddListener(on => randomMode.TogleClick());
        Press("ResetDataButton", setting, screen.ResetData, "Reset data");
        Press("SettingCloseButton", setting, controler.CloseSetting, "Close");

        // Prompts.
        controler.exitPanel = Make("ExitPanel", canvas, false);
        Label("ExitText", controler.exitPanel, "Quit the game?");
        Press("ExitYesButton", controler.exitPanel, controler.Quit, "Yes");
        Press("ExitNoButton", controler.exitPanel, controler.CancelQuit, "No");
        // One alert panel is shared by the menu controller and the grid's selection script.
        controler.alertErrPanel = selection.alertPanel = Make("AlertPanel", canvas, false);
        Label("AlertText", controler.alertErrPanel, "Not enough coins");
        Press("AlertOkButton", controler.alertErrPanel, controler.HideAlertPanel, "OK");
        screen.stateNetwordPopup = Make("NetworkPopup", canvas, false);
        Label("NetworkPopupText", screen.stateNetwordPopup, "Cannot sign in, check the network");
        Press("NetworkPopupOkButton", screen.stateNetwordPopup, screen.HideStateNetworkPopup, "OK");
    }
}
