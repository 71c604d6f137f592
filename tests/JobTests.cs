/*
 * Plays the game through the base class's scripted host: Act takes commands such as "click Store",
 * "swipe left", "wait 3", "score 1260", "break", "end" or "type NameField bob" and returns the
 * visible screen as text, starting with the scene name in brackets and listing each text, button
 * and GUI call. Log gathers what the stubs and the game print for analytics, Java plugins,
 * billing, sounds and memory, and Count counts a phrase in either text. The tests assert on these
 * texts and also read game singletons such as GameState, PlayerState, LevelProgress, GameField and
 * the store inventory. Most worked numbers rest on the starting inventory of 600 golden coins and
 * 3 of each bonus, which the store test checks. State set directly (prefix, balances, star counts)
 * must be set before the Act that opens the screen that reads it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each use of the game, started as the user starts it.</summary>
public class JobTests : Play
{
    [Fact]
    public void MainMenuOpensItsPartsAndShowsTheBannerUnlessNoAdsIsOwned()
    {
        Assert.Contains("web ads: marbles banner shown", Log);
        Assert.StartsWith("[modMenu]", Act("click Classic"));
        Assert.Equal(GameState.States.CLASSIC, GameState.curState);
        foreach (string[] open in new[] { new[] { "Survival", "modMenu" }, new[] { "Story", "levelsMenu" },
            new[] { "Help", "howToPlay" }, new[] { "Achievements", "achivments" }, new[] { "Stats", "StatisticsScene" } })
        {
            // Each click leaves the main menu, so it is loaded again before the next button is
            // tried.
            Load("mainMenu");
            Assert.StartsWith("[" + open[1] + "]", Act("click " + open[0]));
        }
        Load("mainMenu");
        Assert.Contains("text Balance: 600", Act("click Store"));
        // Owning the No Ads item must stop the next main menu load from adding another "banner
        // shown" line, so the count before and after the load stays equal.
        Soomla.Store.StoreInventory.GiveItem(GemsAssets.NoAdsLifetimeId, 1);
        int banners = Count(Log, "banner shown");
        Load("mainMenu");
        Assert.Equal(banners, Count(Log, "banner shown"));
    }

    [Fact]
    public void ModMenuShowsBothTablesWithTheLastResultAndStartsTheRoundOnTheSecondPlay()
    {
        PostScore("survival", "bob", 900);
        PostScore("survival", "ann", 700);
        PlayerState.Instance.playerName = "ann";
        PlayerState.Instance.highScoreSurviaval = 700;
        // The prefix selects the server table that the two PostScore calls filled, so the global
        // list shows bob 900 above ann 700.
        ModMenu.prefix = "survival";
        LocalScoreStorage.AddScore(new LocalScoreStorage.ScoreRecord("ann", 500));
        LocalScoreStorage.AddScore(new LocalScoreStorage.ScoreRecord("ann", 700));
        string menu = Act("click Survival");
        Assert.Contains("text Indicator: global results", menu);
        // Ann is the current player and her high score of 700 matches a row, so that row is
        // wrapped in red.
        Assert.Contains("1. bob  -  900\n    <color=red>2. ann  -  700</color>", menu);
        // The local table lists the two stored records best first: 700, then 500.
        Assert.Contains("1. ann  -  700\n    2. ann  -  500", Act("swipe left"));
        Assert.Contains("global results", Act("click Right"));
        // The first Play only opens the mode's help text; the second one starts the round.
        Assert.Contains("text HelpTitle: Get maximum score for 100 seconds!", Act("click Play"));
        Assert.StartsWith("[gameScene]", Act("click Play"));
    }

    [Fact]
    public void ClassicRoundEndPaysCoinsAndPostsTheNamedScore()
    {
        ClassicRound();
        Act("score 1260");
        string end = Act("end");
        // 1260 points pay 13 coins here, so the balance becomes 600 + 13 = 613.
        Assert.Contains("Your score: 1260\n    You have received 13 Golden Coins in reward!", end);
        Assert.Equal(613, Balance("currency_gc"));
        Act("type NameField bob");
        // Share posts the typed name with the score and leads back to the mode menu, where the new
        // row is marked red as the player's own.
        string menu = Act("click Share");
        Assert.StartsWith("[modMenu]", menu);
        Assert.Contains("analytics: event SCORE_PUBLISHED", Log);
        Assert.Contains("<color=red>1. bob  -  1260</color>", menu);
        Assert.Contains("text ScoreTable: 1. bob  -  1260", Act("swipe left"));
    }

    [Fact]
    public void StoryLevelEndGivesStarsRecordNextLevelAndCoins()
    {
        Act("click Story");
        Act("click 1");
        Act("click Play");
        Act("score 2500");
        // The level's frozen cell is broken before the end, as the frozen cell test shows that
        // "break" does.
        Act("break");
        string end = Act("end");
        Assert.Contains("text Title: Level 1 Complete!", end);
        Assert.Contains("text Message: You have received 25 Golden Coins in reward!", end);
        // A score of 2500 on the first level earns two stars, so Star2 exists and Star3 does not.
        Assert.True(GameObject.Find("Star2") != null && GameObject.Find("Star3") == null);
        // Level index 0 now holds 2 stars and a record of 2500, index 1 is opened, and 25 coins
        // give 600 + 25 = 625.
        Assert.Equal(new[] { 2, 2500, 1, 625 }, new[] { LevelProgress.getStarCountForLevel(0), LevelProgress.getRcordForLevel(0),
            LevelProgress.lastLevelOpened, Balance("currency_gc") });
        Assert.Contains("sound: win", Log);
        Assert.StartsWith("[levelDescription]", Act("click Play Next"));
        Assert.Equal(1, LevelConstructor.instance.curLevelIndex);
        // After the second level, Play Next leads to the levels menu rather than to another level
        // description.
        EndStoryLevel(2, 2500);
        Assert.StartsWith("[levelsMenu]", Act("click Play Next"));
    }

    [Fact]
    public void LevelsMenuListsOpenedLevelsWithTheirStarsAndStartsTheChosenOne()
    {
        // Opening index 1 lists levels 1 and 2 but not 3.
        LevelProgress.lastLevelOpened = 1;
        LevelProgress.setStarCountForLevel(0, 2);
        string menu = Act("click Story");
        // The trailing newline keeps "1" from matching the start of a longer label such as "10".
        Assert.Contains("text Text: 1\n", menu);
        Assert.Contains("text Text: 2\n", menu);
        Assert.DoesNotContain("text Text: 3", menu);
        LeveButton first = Object.FindObjectsOfType<LeveButton>().Single(b => b.levelIndex == 0);
        Assert.Equal(new[] { true, true, false }, first.stars.Select(s => s.activeSelf));
        Assert.StartsWith("[levelDescription]", Act("click 2"));
        // Clicking "2" selects level index 1, whose bronze score target is 1500.
        Assert.Equal(1500, LevelConstructor.instance.curLevel.targets.score.bronze);
        Assert.StartsWith("[StoryGameScene]", Act("click Play"));
        Assert.Equal(GameState.States.STORY, GameState.curState);
    }

    [Fact]
    public void LockedAchievementUnlocksForCoinsOrOffersTheStore()
    {
        // The given 2000 coins raise the balance to 2600, enough for one unlock; paying 2000
        // leaves 600.
        Soomla.Store.StoreInventory.GiveItem("currency_gc", 2000);
        // Three stars turn exactly three crystal sprites active.
        GemsAchivmentsSingleton.Instance.starCount = 3;
        string menu = Act("click Achievements");
        Assert.Equal(9, Count(menu, "text Locked: LOCKED"));
        Assert.Equal(3, Object.FindObjectsOfType<Image>().Count(i => i.sprite != null && i.sprite.name == "crystal active"));
        Assert.Contains("You can unlock it by paying 2000 golden coins", Act("click Richie Rich"));
        // Once unlocked, the achievement's Locked text reads SHARE instead of LOCKED.
        Assert.Contains("text Name: Richie Rich\n  text Description: The user seven times used the option bought by means of the module with in-app purchases\n  text Locked: SHARE", Act("click UNLOCK FOR GC"));
        Assert.Equal(600, Balance("currency_gc"));
        Act("click Bomberman");
        // With only 600 coins left, the second unlock is refused and offers the store instead.
        Assert.Contains("you do not have enough golden coins", Act("click UNLOCK FOR GC"));
        Assert.Contains("text Title: Level Extension", Act("click Open Store"));
        Assert.StartsWith("[mainMenu]", Act("click Back"));
    }

    [Fact]
    public void StoreListsGoodsAndCoinPacksAndBuysWithCoinsWhileBillingAnswersUnpaid()
    {
        Assert.Equal(new[] { 600, 3, 3, 3 }, new[] { "currency_gc", "bonus1", "bonus2", "bonus3" }.Select(Balance));
        string goods = Act("click Store");
        Assert.Contains("text Title: Level Extension", goods);
        Assert.Contains("text Cost: 300 GC", goods);
        // Level Extension costs 300 coins and raises bonus1, so 600 - 300 = 300 remain and bonus1
        // goes from 3 to 4.
        Assert.Contains("text Balance: 300", Act("click Buy"));
        Assert.Equal(4, Balance("bonus1"));
        string packs = Act("click CoinPacks");
        // The coin pack page shows six buy buttons, No Ads among them, and none of the goods.
        Assert.Equal(6, Count(packs, "button Buy"));
        Assert.Contains("text Title: No Ads", packs);
        Assert.DoesNotContain("Level Extension", packs);
        // Billing answers unpaid, so BuyItem returns before giving anything and the balance stays
        // 300.
        Act("click Tiny Gold Pack");
        Assert.Contains("billing: gems.tinygoldpack for 0.99 answered unpaid", Log);
        Assert.Equal(300, Balance("currency_gc"));
    }

    [Fact]
    public void BoostersShowCountsAddTurnsArmTheHammerAndOpenTheStoreWhenNoneLeft()
    {
        GameState.curState = GameState.States.CLASSIC;
        Assert.Contains("button Prolongate\n  text Text: 3", Load("gameScene"));
        // Prolongate spends one bonus1 (3 to 2) and shows 40 turns left.
        Assert.Contains("text TurnsLeft: 40", Act("click Prolongate"));
        Assert.Equal(2, Balance("bonus1"));
        Act("click Hummer");
        Assert.True(GameField.instance.destroyAnyCristal);
        Image hammer = GameObject.Find("Hummer").GetComponent<Image>();
        // Over 30 frames the armed hammer's red channel takes exactly two values, so its image
        // blinks between two colours.
        Assert.Equal(2, Enumerable.Range(0, 30).Select(i => { EngineHost.Frame(); return hammer.color.r; }).Distinct().Count());
        // With bonus3 at zero, FreeMove opens the store instead of being used.
        Soomla.Store.StoreInventory.TakeItem("bonus3", 3);
        Assert.Contains("text Title: Level Extension", Act("click FreeMove"));
    }

    [Fact]
    public void RoundEndOfferUsesATurnBonusWhilePlayIsFrozen()
    {
        ClassicRound();
        // The offer counts the player's 3 bonuses and freezes the field until an answer is given.
        Assert.Contains("You have 3 bonuses to extend the round", Act("offer"));
        Assert.Equal(GameField.State.frozen, GameField.instance.GetState());
        string after = Act("click Add More Turns");
        Assert.Contains("text TurnsLeft: 40", after);
        // Using a bonus closes the offer without any further Attention dialog and puts the field
        // back to idle.
        Assert.DoesNotContain("Attention", after);
        Assert.Equal(GameField.State.idle, GameField.instance.GetState());
    }

    [Fact]
    public void DialogBoxesShowOneOrTwoButtonsAndCloseAfterTheirAnimation()
    {
        string pressed = null;
        // The negative button is null and the positive one is "OK", so only PositiveButton and
        // CloseButton appear; CloseButton runs the fourth argument.
        DialogBoxManager.Instance.createDialogBox("One", "first", null, () => pressed = "close", "OK", () => pressed = "ok");
        Assert.Contains("button PositiveButton\n  text Text: OK\n  button CloseButton", Act("wait 0.1"));
        Act("click CloseButton");
        Assert.Equal("close", pressed);
        // This time only the negative button is given, so the dialog shows "No" and no positive
        // button.
        DialogBoxManager.Instance.createDialogBox("Two", "second", "No", () => pressed = "no", null, null);
        string two = Act("wait 0.1");
        Assert.Contains("text Message: second\n  button NegativeButton\n  text Text: No\n", two);
        DialogBoxManager.Instance.destroyDialogBox();
        Act("wait 0.1");
        // Shortly after destroyDialogBox, the closing animation still runs, with two animators
        // holding a controller.
        Assert.Equal(2, Object.FindObjectsOfType<Animator>().Count(a => a.runtimeAnimatorController != null));
        Act("wait 0.5");
        // After another half second the animation is over and no dialog controller remains.
        Assert.Empty(Object.FindObjectsOfType<DialogBoxController>());
    }

    [Fact]
    public void HelpSlidesMoveWithButtonsAndSwipesAndLeavePastTheEnd()
    {
        Assert.Contains("text Text: Swap two neighbouring gems", Act("click Help"));
        // Next moves forward one slide, swipe right also moves forward, and swipe left moves back.
        Assert.Contains("text Text: Classic: the best score", Act("click Next"));
        Assert.Contains("text Text: Story: reach", Act("swipe right"));
        Assert.Contains("text Text: Classic: the best score", Act("swipe left"));
        Act("click Next");
        // There are three slides, so Next on the last one leaves for the main menu.
        Assert.StartsWith("[mainMenu]", Act("click Next"));
    }

    [Fact]
    public void OlderHelpScreenPagesWithBackAndNextAndEscapeLeaves()
    {
        string page = Act("click Help");
        Assert.Contains("gui label: Swap neighbouring gems.", page);
        Assert.Contains("gui button: BACK\n  gui button: NEXT", page);
        Assert.Contains("gui label: Longer lines give more points.", Act("click NEXT"));
        Assert.Contains("gui label: Swap neighbouring gems.", Act("click BACK"));
        // Escape leaves this older help screen for the main menu from any page.
        Assert.StartsWith("[mainMenu]", Act("key escape"));
    }

    [Fact]
    public void AnalyticsLogsTheSessionRoundsAndWhatARoundLeftBehind()
    {
        Assert.Contains("analytics: session started", Log);
        ClassicRound();
        // The round start logs the mode as a parameter with the value CLASIC.
        Assert.Contains("analytics: event GAMEMODE {GAMEMODE=CLASIC}", Log);
        Act("end");
        Assert.Contains("analytics: event ROUND_ENDED", Log);
        Assert.Contains("analytics: event CLASSSIC_ROUND_DURATION", Log);
        // The round left one frozen cell unbroken, and its count is sent as a parameter.
        Assert.Contains("analytics: event FROZEN_CELL_COUNT {FROZEN_CELL_COUNT=1}", Log);
        EngineHost.Pause(true);
        // Pausing the app sends the number of rounds played in this session, here 1.
        Assert.Contains("analytics: event ROUNDS_PER_SESSION {ROUNDS_PER_SESSION=1}", Log);
    }

    [Fact]
    public void AdsShowTheTopBannerAndTheInterstitialOnTheEndOfRound()
    {
        Assert.Contains("java: com.elrenor.ads.ADVT.showBanner(http://203.0.113.20/ads_android.php, 1, com.unity3d.player.UnityPlayerActivity, 2)", Log);
        EndRound(GameState.States.END_SURV, 100);
        // The interstitial is not shown at once when the round ends, only after the wait.
        Assert.DoesNotContain("UnityShowFullScreen", Log);
        Act("wait 3");
        // The Java stub names the content after its constructor's first two arguments, the URL and
        // full_screen, and "#0" shows that Incriment was never called on it.
        Assert.Contains("java: com.elrenor.ads.ADVT.UnityShowFullScreen(com.unity3d.player.UnityPlayerActivity, interstitial for http://203.0.113.20/ads_android.php full_screen #0)", Log);
    }

    [Fact]
    public void InstallPingGoesThroughItsPluginAtStart()
    {
        Assert.Contains("java: com.elrenor.istata.StataSender.SendStataAsync(com.unity3d.player.UnityPlayerActivity, http://stats.example:32718/api/user/add/android)", Log);
    }

    [Fact]
    public void HintMarksOneLineAfterThreeIdleSecondsUntilTheFieldLeavesIdle()
    {
        GameState.curState = GameState.States.CLASSIC;
        Load("gameScene");
        Assert.Empty(Object.FindObjectsOfType<Mark>());
        Act("wait 3");
        Mark[] marks = Object.FindObjectsOfType<Mark>();
        // The hint marks eight objects, all under one parent, so a single line is shown.
        Assert.Equal(8, marks.Length);
        Assert.Single(marks.Select(m => m.transform.parent).Distinct());
        // A scale other than 1 shows that the marks' pulsing tween is running.
        Assert.NotEqual(1f, marks[0].transform.localScale.x);
        GameField.instance.FreezeGame(true);
        Act("wait 0.1");
        Assert.Empty(Object.FindObjectsOfType<Mark>());
        // Leaving idle removes the marks, and the reference kept from before shows its scale put
        // back to 1.
        Assert.Equal(1f, marks[0].transform.localScale.x);
    }

    [Fact]
    public void FrozenCellDrawsOverItsGemAndBreaksWithTheGlassSound()
    {
        ClassicRound();
        MeshRenderer ice = Object.FindObjectOfType<IceCell>().GetComponentInChildren<MeshRenderer>();
        // Sorting order 1 draws the ice over the gem below it, at alpha 0.8.
        Assert.Equal(1, ice.sortingOrder);
        Assert.Equal(0.8f, ice.material.color.a);
        Act("break");
        Assert.Contains("sound: glass break", Log);
        // Breaking the cell plays the glass sound, counts it in the player's state and removes the
        // IceCell.
        Assert.Equal(1, PlayerState.Instance.frozenCellsDestroyed);
        Assert.Null(Object.FindObjectOfType<IceCell>());
    }

    [Fact]
    public void FrameRateIsLimitedMemoryIsCollectedOnEachLoadAndGuiTexturesScale()
    {
        Assert.Equal(new[] { 60, 0 }, new[] { Application.targetFrameRate, QualitySettings.vSyncCount });
        Rect inset = GameObject.Find("Logo").GetComponent<GUITexture>().pixelInset;
        // The logo's inset is scaled to x 15 and width 450.
        Assert.Equal(new[] { 15f, 450f }, new[] { inset.x, inset.width });
        int collections = Count(Log, "Total Memory after collect");
        Act("click Classic");
        // Clicking Classic loads one scene, which logs exactly one more memory collection.
        Assert.Equal(collections + 1, Count(Log, "Total Memory after collect"));
    }
}
