/*
 * Rule and error-path tests for the game, each run on the fresh state that the Play base class
 * sets up. They drive the game with text commands through Act, or set game statics directly and
 * load a scene. They then check the scene text that comes back, the console Log, item balances and
 * static fields. The nested OutdatedClient class reruns that setup against a score server started
 * with a different latest version.
 */
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that those uses rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void ScoreBandsAreHalfOpenAndCompletionNeedsEveryRuneAndFrozenCell()
    {
        LoadStoryLevel(0);
        // Each band includes its lower bound: 999 is still UNDEFINED, 1000 and 1999 are BRONZE,
        // 2000 is SILVER and 3000 is GOLD.
        Assert.Equal(new[] { StarsHelper.ScoresPoints.UNDEFINED, StarsHelper.ScoresPoints.BRONZE, StarsHelper.ScoresPoints.BRONZE,
            StarsHelper.ScoresPoints.SILVER, StarsHelper.ScoresPoints.GOLD },
            new[] { 999, 1000, 1999, 2000, 3000 }.Select(StarsHelper.ComputeCurrentScoresLevel));
        // With one frozen cell and none destroyed, even a gold score leaves the level incomplete,
        // until the next step destroys it.
        PlayerState.Instance.frozenCellsTotal = 1;
        Assert.False(StarsHelper.isLevelCompleted(3000));
        PlayerState.Instance.frozenCellsDestroyed = 1;
        Assert.True(StarsHelper.isLevelCompleted(3000));
    }

    [Fact]
    public void ReplayPaysTheRoundedMarginOverTheRecordOnlyAndTheBackKeyLeaves()
    {
        // Marks level 0 as already completed with a record of 2000, so the next ending counts as a
        // replay.
        LevelProgress.UpdateLevelCompleted(0);
        LevelProgress.setRecordForLevel(0, 2000);
        // 2470 beats the record by 470 and pays 5 coins; the record then moves to 2470.
        Assert.Contains("You have received 5 Golden Coins in reward!", EndStoryLevel(0, 2470));
        Assert.Equal(2470, LevelProgress.getRcordForLevel(0));
        // 2400 is below the new record of 2470, so nothing is paid.
        Assert.Contains("You have received 0 Golden Coins in reward!", EndStoryLevel(0, 2400));
        // 605 is the 600 coins that the failed-level test also ends with, plus the 5 paid above.
        Assert.Equal(605, Balance("currency_gc"));
        Assert.StartsWith("[levelsMenu]", Act("key escape"));
    }

    [Fact]
    public void EveryNinthStarPaysThreeHundredCoinsAndKeepsTheRest()
    {
        // Eight stars already counted, so this round's star is the ninth; afterwards the count is
        // expected back at 0.
        GemsAchivmentsSingleton.Instance.starCount = 8;
        EndRound(GameState.States.END_SURV, 1000);
        Assert.Equal(910, Balance("currency_gc"));
        Assert.Equal(0, GemsAchivmentsSingleton.Instance.starCount);
    }

    [Fact]
    public void FailedStoryLevelListsTheUnmetTargetsAndRetries()
    {
        // Two frozen cells with none destroyed add the second unmet target to the message, next to
        // the low score of 500.
        PlayerState.Instance.frozenCellsTotal = 2;
        string end = EndStoryLevel(0, 500);
        Assert.Contains("text Title: Level 1 Incomplete!", end);
        Assert.Contains("text Message: Not enough points earned.Not all frozen cells destroyed.", end);
        Assert.Null(GameObject.Find("Fireworks"));
        // A failed level opens no further level and leaves the coins at 600.
        Assert.Equal(new[] { 0, 600 }, new[] { LevelProgress.lastLevelOpened, Balance("currency_gc") });
        Assert.StartsWith("[StoryGameScene]", Act("click Try Again"));
    }

    public class OutdatedClient : Play
    {
        /// <summary>
        /// Starts the score server with latest version 2 instead of the default 1.
        /// </summary>
        public OutdatedClient() : base(2) { }

        [Fact]
        public void OutdatedClientIsRefusedThePostWithADialog()
        {
            Act("click Classic");
            EndRound(GameState.States.END_CLAS, 900);
            Act("type NameField bob");
            // Clicks without Act, so the dialog's title can be read from its component before the
            // next wait prints the scene.
            EngineHost.Click("Share");
            Assert.Equal("Sorry", DialogBoxManager.Instance.DialogBox.GetComponentInChildren<DialogBox>().title.text);
            Assert.Contains("text Title: Sorry", Act("wait 1"));
            Assert.StartsWith("[mainMenu]", Act("click CloseButton"));
            Assert.Equal(GameState.States.BEGIN, GameState.curState);
            // No publish event reaches the log, so the refused post recorded no score.
            Assert.DoesNotContain("SCORE_PUBLISHED", Log);
        }
    }

    [Fact]
    public void ShareWithoutANameSkipsTheOnlinePost()
    {
        Act("click Classic");
        EndRound(GameState.States.END_CLAS, 900);
        // No name was typed, so Share returns straight to the main menu.
        Assert.StartsWith("[mainMenu]", Act("click Share"));
        Act("click Classic");
        // The table entry has an empty name with 900 points.
        Assert.Contains("1.   -  900", Act("swipe left"));
    }

    [Fact]
    public void LastResultMissingFromTheTableIsAppendedAsSixteenth()
    {
        PostScore("classic", "bob", 900);
        PlayerState.Instance.playerName = "ann";
        PlayerState.Instance.highScoreClassic = 50;
        // The table holds only bob's 900, so the player's own best of 50 is added below it in red
        // as place 16.
        Assert.Contains("1. bob  -  900\n    <color=red>16. ann  -  50</color>", Act("click Classic"));
    }

    [Fact]
    public void UnreachableScoreServerShowsTheConnectionMessage()
    {
        PostScore("classic", "bob", 900);
        // Replaces the private static server address with a local port other than the test's score
        // server, so the table request fails.
        typeof(Scenes).GetField("serverUrl", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "http://127.0.0.1:9/");
        Assert.Contains("please, check your internet connection", Act("click Classic"));
    }

    [Fact]
    public void HidingHelpAsksFirstAndIsRememberedForThatModeOnly()
    {
        Act("click Classic");
        Act("click Play");
        Assert.Contains("Would you like to hide this help?", Act("click HideHelp"));
        // Confirming starts the round, which shows the Indicator.
        Assert.Contains("text Indicator", Act("click HIDE HELP"));
        Assert.StartsWith("[mainMenu]", Act("click Back"));
        Act("click Classic");
        // Play now goes straight to the game scene without the help screen.
        Assert.StartsWith("[gameScene]", Act("click Play"));
        Load("mainMenu");
        Act("click Survival");
        // Survival still shows its help, because hiding was stored for Classic only.
        Assert.Contains("text HelpTitle", Act("click Play"));
    }

    [Fact]
    public void PaidNoAdsPurchaseRemovesTheAdsAndItsOffer()
    {
        Assert.False(AdsStatusChecker.isNoAdsPurchased);
        Act("click Store");
        Act("click CoinPacks");
        // Makes the billing answer the next purchase as paid.
        Billing.answerPaid = true;
        string packs = Act("click No Ads");
        Assert.True(AdsStatusChecker.isNoAdsPurchased);
        Assert.Contains("web ads: marbles banner removed", Log);
        Assert.DoesNotContain("No Ads", packs);
        // Six purchase offers remain once the No Ads offer is gone.
        Assert.Equal(6, Market.Instance.GetComponents<Purchase>().Length);
    }

    [Fact]
    public void BuyingWithTooFewCoinsShowsADialogInsteadOfThrowing()
    {
        // Takes 600 coins, so the Level Extension cannot be afforded.
        StoreInventory.TakeItem("currency_gc", 600);
        Act("click Store");
        Assert.Contains("You do not have enough golden coins to buy Level Extension!", Act("click Buy"));
        // The 3 bonus1 items are unchanged, so nothing was bought.
        Assert.Equal(3, Balance("bonus1"));
    }

    [Fact]
    public void ProlongationAddsTurnsInClassicAndCountedStoryLevelsAndTimeOtherwise()
    {
        GameState.curState = GameState.States.SURVIVAL;
        Load("gameScene");
        Assert.Contains("text SecondsLeft: 130", Act("click Prolongate"));
        LoadStoryLevel(0);
        Load("StoryGameScene");
        // Story level 0 counts turns, while level 1 below counts seconds, as Survival does.
        Assert.Contains("text TurnsLeft: 40", Act("click Prolongate"));
        LoadStoryLevel(1);
        Load("StoryGameScene");
        Assert.Contains("text SecondsLeft: 130", Act("click Prolongate"));
    }

    [Fact]
    public void SeventhBoosterUseEarnsRichieRich()
    {
        GameState.curState = GameState.States.CLASSIC;
        Load("gameScene");
        StoreInventory.GiveItem("bonus1", 4);
        // The 3 boosters held plus the 4 given make 7, enough for the seventh use.
        for (int i = 0; i < 6; i++) EngineHost.Click("Prolongate");
        Assert.Equal(0, Balance(GemsAssets.Achievment9ItemId));
        EngineHost.Click("Prolongate");
        Assert.Equal(1, Balance(GemsAssets.Achievment9ItemId));
    }

    [Fact]
    public void RoundEndOfferIsSkippedInAWonStoryLevelAndOffersTheStoreWithoutBonuses()
    {
        LoadStoryLevel(1);
        Load("StoryGameScene");
        // Takes all 3 bonus1 items, so the offer has no bonus to use.
        StoreInventory.TakeItem("bonus1", 3);
        Act("score 3000");
        Assert.Contains("several seconds left", Act("offer"));
        Assert.Contains("text Title: Level Extension", Act("click Open Store"));
        Act("break");
        Assert.DoesNotContain("Attention", Act("offer"));
    }

    [Fact]
    public void AnalyticsLogsTurnLengthsLevelResultsAndOpenedMenus()
    {
        FluryMeneger.getInstance().TurnWasMade();
        // A gap of 2.5 seconds between turns is logged as 2.
        Act("wait 2.5");
        FluryMeneger.getInstance().TurnWasMade();
        Assert.Contains("analytics: event TIME_OF_TURN {TIME_OF_TURN=2}", Log);
        LoadStoryLevel(0);
        Load("StoryGameScene");
        Assert.Contains("analytics: event LvelsFrequency {number=0}", Log);
        PlayerState.Instance.points = 1200;
        PlayerState.Instance.pointsBuffer = 300;
        PlayerState.Instance.frozenCellsTotal = 2;
        FluryMeneger.getInstance().LogLevelResultsToFlurry(PlayerState.Instance);
        // The logged points are points plus pointsBuffer, 1200 + 300 = 1500, and level index 0 is
        // reported as number 1.
        Assert.Contains("StoryMode_Level_Results {Level_Number=1, Level_Completed=False, Points=1500, Frozen_Cells_Left=2}", Log);
        Load("achivments");
        Assert.Contains("analytics: event AchievmentsMenuOpened", Log);
    }
}
