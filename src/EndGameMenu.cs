/*
 * Runs the end-of-round screen. Start takes the round's points out of PlayerState. In story mode
 * it then decides completion, stars, level unlocking, record and coin reward; in other modes it
 * pays the coin reward and asks for a name so the score can be posted. Start's order matters:
 * completion is decided before SetScore and the game-over message, which read isLevelComplited,
 * isLevelFirstTimeCompleted and bpRecived, and the record is saved only after SetScore has
 * measured against the old one. Buttons then replay, advance, post the score remotely and locally,
 * or return to a menu scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Soomla.Store;
using System;
using UnityEngine.UI;

public class EndGameMenu : MonoBehaviour
{
    /// <summary>
    /// Round total taken in Start from points plus pointsBuffer; rewards, records, high scores and
    /// posts all use this value.
    /// </summary>
    private int points;
    public string postURIs;
    public string postURIc;
    public string secretKEY;

    /// <summary>
    /// Score shown on screen; starts equal to points and is replaced by tweenOnUpdateCallBack.
    /// </summary>
    private int scoresToDisplay;

    private string _name = string.Empty;
    private string gameOverMessage = string.Empty;

    private PlayerState _playerState;
    public Text title;
    public Text message;
    public InputField nameField;
    public Button LevelCompleteButton;
    public Image star1;
    public Image star2;
    public Image star3;
    public GameObject starContainer;
    /// <summary>
    /// Golden Coins granted this round; stays 0 unless a SetScore branch allows a reward.
    /// </summary>
    private int bpRecived=0;
    /// <summary>
    /// Set by UpdateLevelCompleted when this round completes a level not yet marked complete;
    /// SetScore uses it to choose a full or a margin reward.
    /// </summary>
    private bool isLevelFirstTimeCompleted = false;
    private bool isOpenStoreDialogShows = false;
    [SerializeField]
    private Button ShareToServerButton;

    [SerializeField]
    private Text ScoresCount;
    [SerializeField]
    private Text ScoresMessage;
    /// <summary>
    /// True only after OpenClosedLevel, which runs when a story level is completed with at least
    /// bronze.
    /// </summary>
    private bool isLevelComplited = false;

   

    private void tweenOnUpdateCallBack(int newValue)
    {
        scoresToDisplay = newValue;
    }

    /// <summary>
    /// Stores points as the level record only when they beat the stored one. Start calls this after
    /// SetScore, so the replay margin is measured against the previous record.
    /// </summary>
    private void SaveLevelRecord()
    {
        if (GameState.curState != GameState.States.STORY)
        {
            return;
        }
        if (points > LevelProgress.getRcordForLevel(LevelConstructor.instance.curLevelIndex))
        {
            LevelProgress.setRecordForLevel(LevelConstructor.instance.curLevelIndex, points);
        }
    }

    /// <summary>
    /// Items and frozen cells are checked here; the bronze threshold is checked later through the
    /// star band in SetScoresToLevel.
    /// </summary>
    private void CheckLevelComplition()
    {
        if (GameState.curState != GameState.States.STORY)
        {
            return;
        }
        if (PlayerState.Instance.collectedItemsTotal == PlayerState.Instance.collectedItems
            && PlayerState.Instance.frozenCellsDestroyed == PlayerState.Instance.frozenCellsTotal)
        {
            SetScoresToLevel();
           
        }
    }

    /// <summary>
    /// Any medal opens the next level and stores its star count. For example, a score between
    /// silver and gold gives SILVER and 2 stars. Below bronze, nothing is unlocked or stored, and
    /// SetScore then pays nothing because isLevelComplited stays false.
    /// </summary>
    private void SetScoresToLevel()
    {
        StarsHelper.ScoresPoints scoresGained = StarsHelper.ComputeCurrentScoresLevel(points);
        int starsRecived = 0;
        switch (scoresGained)
        {
            case StarsHelper.ScoresPoints.BRONZE:
                OpenClosedLevel();
                starsRecived = 1;
                break;
            case StarsHelper.ScoresPoints.SILVER:
                OpenClosedLevel();
                starsRecived = 2;
                break;

            case StarsHelper.ScoresPoints.GOLD:
                OpenClosedLevel();
                starsRecived = 3;
                break;
            default:
                starsRecived = 0;
                break;

        }
        if (starsRecived > 0)
        {
            LevelProgress.setStarCountForLevel(LevelConstructor.instance.curLevelIndex, starsRecived);
        }

        // UpdateLevelCompleted must run before SetScore, which reads the isLevelFirstTimeCompleted
        // flag it sets.
        UpdateLevelCompleted();
        SetScore(points);
        
       
 
        
    }

    /// <summary>
    /// Points LevelProgress at the next index; if that level is locked it is unlocked and recorded
    /// as last opened.
    /// </summary>
    private void OpenClosedLevel()
    {
        
        LevelProgress.currentLevelIndex = (LevelConstructor.instance.curLevelIndex + 1);
        if (LevelProgress.isCurrentLevelLocked)
        {
            LevelProgress.isCurrentLevelLocked = false;
            LevelProgress.lastLevelOpened = (LevelConstructor.instance.curLevelIndex + 1);
        }
        isLevelComplited = true;
    }


    #region Market
    
    public void ShowMarket()
    {
        if (Market.Instance != null)
        {

            Market.Instance.ShowMarket();
        }
    }
    #endregion
    /// <summary>
    /// A first story completion, or any round in another mode, pays one coin per hundred points
    /// rounded (2,470 gives 25) and adds one to starCount.
    /// </summary>
    private void SetScore(int score)
    {  
        bool makeRecived = false;

        if (score > 0 )
        {
            if (GameState.curState == GameState.States.STORY && isLevelFirstTimeCompleted && isLevelComplited || GameState.curState != GameState.States.STORY)
            {
                makeRecived = true;
                bpRecived = Mathf.RoundToInt(score / 100.0f);
                    GemsAchivmentsSingleton.Instance.starCount += 1;
            }
        }
        // Replaying a completed level pays only for the margin over the stored record. For
        // example, record 2,000 and score 2,470 give a difference of 470, which pays 5 coins.
        if (score > 0 && GameState.curState == GameState.States.STORY && !isLevelFirstTimeCompleted && isLevelComplited)
        {
            int scoresDiff = points - LevelProgress.getRcordForLevel(LevelConstructor.instance.curLevelIndex);
            Debug.Log("BEST SCORE =" + scoresDiff);
            if (scoresDiff > 0)
            {
                bpRecived = Mathf.RoundToInt(scoresDiff / 100.0f);
                makeRecived = true;
            }
        }
        // Coins go both into BonusScore and the store inventory, and only when some branch allowed
        // a reward and it is above zero.
        if (makeRecived & bpRecived > 0)
        {
            GemsAchivmentsSingleton.Instance.BonusScore += bpRecived;
            StoreInventory.GiveItem(GemsAssets.BonusPointsItemId, bpRecived);
        }
        // Every nine stars earn 300 Golden Coins, and starCount keeps the remainder, so 9 becomes
        // 0.
        if (GemsAchivmentsSingleton.Instance.starCount >= 9)
        {
            GemsAchivmentsSingleton.Instance.starCount %= 9;
            StoreInventory.GiveItem(GemsAssets.GoldenCoins.ItemId, 300);
        }
       
    }
    void Start()
    {     
        RoundStatisticCollector.StoredData.PlayedGames++;
        // Moves the round's points into the points field and zeroes both PlayerState counters;
        // later code reads only the field.
        _playerState = FindObjectOfType(typeof(PlayerState)) as PlayerState;
        points = _playerState.points + _playerState.pointsBuffer;
        _playerState.pointsBuffer = 0;
        _playerState.points = 0;

        scoresToDisplay = points;
        // High scores are written before any completion logic runs.
        CheackHS();
        CheckLevelComplition();
        MakeGameOverMessage();
        SaveLevelRecord();
        // Story rounds get SetScore from SetScoresToLevel instead, and only when items and cells
        // are complete.
        if (GameState.curState != GameState.States.STORY)
        {
            SetScore(points);
        }
        if (GameState.curState != GameState.States.STORY)
        {
            StandartGUI();
        }
        else
        {
            StoryGUI();
        }
        UpdateButtonsState();
        // OnDestroy removes this handler, so the back-button event stops calling into a destroyed
        // menu.
        BackButtonHelper.OnEndGameCloseButton += OnCloseButton;
    }

   

    void OnDestroy()
    {
        BackButtonHelper.OnEndGameCloseButton -= OnCloseButton;
    }

    /// <summary>
    /// For a failed story round, each unmet target is added on its own line, and StoryGUI strips
    /// the newlines later. A completed round gets the coin message, so bpRecived must already be
    /// set.
    /// </summary>
    private void MakeGameOverMessage()
    {
        if (GameState.curState != GameState.States.STORY)
        {
            return;
        }
        gameOverMessage = string.Empty;
        if (!isLevelComplited)
        {

            if (points < LevelConstructor.instance.curLevel.targets.score.bronze)
            {
                gameOverMessage += "Not enough points earned.\n";
            }
            if (PlayerState.Instance.frozenCellsDestroyed < PlayerState.Instance.frozenCellsTotal)
            {
                gameOverMessage += "Not all frozen cells destroyed.\n";
            }
            if (PlayerState.Instance.collectedItemsTotal > PlayerState.Instance.collectedItems)
            {
                gameOverMessage += "Not all magic runes collected.\n";
            }
            if (gameOverMessage != string.Empty)
            {
                // Removes the scene object named Fireworks once at least one failed-target line
                // was added.
                Destroy(GameObject.Find("Fireworks"));
            }
        }
        else
        {
            gameOverMessage = "You have received " + bpRecived + " Golden Coins in reward!";
        }
    }

    /// <summary>
    /// Stars are revealed cumulatively: 2 shows star1 and star2. With 0 the container stays hidden.
    /// </summary>
    private void SetStarCount(int i)
    {
        if (i == 0)
        {
            return;
        }
        starContainer.SetActive(true);
        if (i >= 1)
        {
            star1.gameObject.SetActive(true);
        }
        if (i >= 2)
        {
            star2.gameObject.SetActive(true);
        }
        if (i == 3)
        {
            star3.gameObject.SetActive(true);
        }

    }
    private void UpdateLevelCompleted()
    {
        if (GameState._curState == GameState.States.STORY && !LevelProgress.IsLevelCompleted(LevelConstructor.instance.curLevelIndex) && isLevelComplited)
        {
            isLevelFirstTimeCompleted = true;
            LevelProgress.UpdateLevelCompleted(LevelConstructor.instance.curLevelIndex);
        }
        
    }

    /// <summary>
    /// Story mode shows the replay/next button; other modes show the score-posting button instead.
    /// </summary>
    private void UpdateButtonsState()
    {
        switch (GameState.curState)
        {
            case GameState.States.STORY:
                LevelCompleteButton.gameObject.SetActive(true);
                ShareToServerButton.gameObject.SetActive(false);
                break;
            default:

                LevelCompleteButton.gameObject.SetActive(false);
                ShareToServerButton.gameObject.SetActive(true);
                break;
        }
    }

    private void StoryGUI()
    {
        ScoresMessage.gameObject.SetActive(true);
        ScoresCount.gameObject.SetActive(true);
        ScoresCount.text = scoresToDisplay.ToString();
        // The title uses the completion tests plus the bronze threshold. The stars come from
        // scoresToDisplay, tested against the half-open bronze, silver and gold bands.
        if (PlayerState.Instance.collectedItemsTotal == PlayerState.Instance.collectedItems
            && PlayerState.Instance.frozenCellsDestroyed == PlayerState.Instance.frozenCellsTotal && LevelConstructor.instance.curLevel.targets.score.bronze <= points)
        {
            title.text = "Level " + (LevelConstructor.instance.curLevelIndex + 1) + " Complete!";
            if (LevelConstructor.instance.curLevel.targets.score.bronze <= scoresToDisplay && scoresToDisplay < LevelConstructor.instance.curLevel.targets.score.silver)
            {
                SetStarCount(1);
            }
            else if ((LevelConstructor.instance.curLevel.targets.score.silver <= scoresToDisplay) && (scoresToDisplay < LevelConstructor.instance.curLevel.targets.score.gold))
            {
                SetStarCount(2);
            }
            else if (LevelConstructor.instance.curLevel.targets.score.gold <= scoresToDisplay)
            {
                SetStarCount(3);
            }

        }
        else
        {
            title.text = "Level " + (LevelConstructor.instance.curLevelIndex + 1) + " Incomplete!";
        }
        // Sound and label follow isLevelComplited, the same flag OnLevelCompleteButton branches
        // on, so "Play Next" advances and "Try Again" replays.
        if (isLevelComplited)
        {
            MusicPlayer.PlayWinSound();
            LevelCompleteButton.GetComponentInChildren<Text>().text = "Play Next";
        }
        else
        {
            MusicPlayer.PlayGameFailedSound();
            LevelCompleteButton.GetComponentInChildren<Text>().text = "Try Again";
        }
        message.text = gameOverMessage.Replace("\n", string.Empty);
    }

    private void ShowOpenStoreDialog()
    {
        isOpenStoreDialogShows = true;
        ShowMarket();
    }

    public void OnLevelCompleteButton()
    {
        MusicPlayer.PlayButton();
        if (GameState.curState == GameState.States.STORY)
        {
            if (isLevelComplited)
            {
                LoadNextScene();
            }
            else
            {
                // A replay reloads the current level's data from the levels asset before opening
                // the game scene.
                LevelConstructor.instance.LoadLevel(LevelsLoader.instance.levelsAsset.levels[LevelConstructor.instance.curLevelIndex].levelData.text, LevelConstructor.instance.curLevelIndex);
                LevelConstructor.instance.loadGameScene();
            }
           
        }

    }

    /// <summary>
    /// Story mode advances a level; other modes load scene 1 through LoadMainScene.
    /// </summary>
    public void LoadNextScene()
    {

        if (GameState.curState == GameState.States.STORY)
        {
            LoadNextLevelInStoryMode();
        }
        else
        {
            LoadMainScene();
        }
    }
    protected void LoadNextLevelInStoryMode()
    {
        if (GameState.curState == GameState.States.STORY)
        {
            // Loads the data for the level after the current one, then opens its description
            // screen. After the last level, the levels menu opens instead.
            if (LevelConstructor.instance.curLevelIndex + 1 >= LevelsLoader.instance.levelsAsset.levels.Length)
            {
                LoadingScreen.Instance.ShowLoadingScreen();
                Application.LoadLevel("levelsMenu");
                return;
            }
            LevelConstructor.instance.LoadLevel(LevelsLoader.instance.levelsAsset.levels[LevelConstructor.instance.curLevelIndex+1].levelData.text, LevelConstructor.instance.curLevelIndex+1);
            Application.LoadLevel("levelDescription");
        }
    }

    /// <summary>
    /// A logged-in player posts under the stored player name; otherwise the typed name is used with
    /// newlines removed.
    /// </summary>
    public void OnSharedButton()
    {
        MusicPlayer.PlayButton();
        if (_playerState.isLogedIn)
        {
            _name = _playerState.playerName;
            PostFB();
        }
        else
        {
            _name = nameField.text.Replace("\n", string.Empty);
        }
        // On success LoadMainScene also stores the score locally; on false only the local store is
        // written and the scene already chosen by PostScore stays.
        if (PostScore())
            LoadMainScene();
        else
            PostLocal();
    }

    public void OnCloseButton()
    {
        MusicPlayer.PlayBackButtonSound();
        switch (GameState.curState)
        {
            case GameState.States.STORY:
                LoadingScreen.Instance.ShowLoadingScreen();
                Application.LoadLevel("levelsMenu");
                break;
            default:
                LoadMainScene();
                break;
        }

    }

    /// <summary>
    /// Builds the non-story message; bpRecived is already set because Start calls SetScore before
    /// this.
    /// </summary>
    private void StandartGUI()
    {
        StringBuilder sb = new StringBuilder();
        this.title.text = "Congratulations!";
        sb.Append("Your score: " + scoresToDisplay.ToString() + "\n");
        sb.Append("You have received " + bpRecived + " Golden Coins in reward!\n");
        if (!_playerState.isLogedIn)
        {
            sb.Append("Enter your name");
            this.nameField.gameObject.SetActive(true);

        }
        else
        {
            this.nameField.gameObject.SetActive(false);
            sb.Append("You are logged in Facebook as " + _playerState.playerName);
        }
        this.message.text = sb.ToString();
    }

    private bool PostScore()
    {
        // A client older than the latest version may not post. The only button on that dialog
        // resets to BEGIN and loads scene 0. Gives false where the dialog or an empty name decides
        // the next scene, so the caller doesn't load the mode menu over it.
        if(NewVersionChecker.Instance.latestVer > NewVersionChecker.Instance.curentVersion )
        {    DialogBoxManager.Instance.createDialogBox("Sorry", "You can not post you result to global score table due to yoa using old version of the game.", null, () =>
                {
                    LoadingScreen.Instance.ShowLoadingScreen();
                    GameState.curState = GameState.States.BEGIN;
                    Application.LoadLevel(0);

                },
               null, null);
                 return false;
        }
        FluryMeneger.getInstance().LogScoreWasPublishedEvent();

        if (_name.Equals(string.Empty))
        {
            LoadingScreen.Instance.ShowLoadingScreen();
            Application.LoadLevel(0);
            return false;
        }
        PlayerState.Instance.playerName = _name;
        try
        {
            // The END_CLAS state posts to postURIc and any other state to postURIs. Exceptions
            // thrown while starting the post are logged, and the method still returns true.
            Highscore _highscore = new Highscore(this);
            if (GameState.curState == GameState.States.END_CLAS)
            {
                Debug.Log("CALLED SCORES");
                _highscore.PostScore(_name, points, postURIc, secretKEY, null);
            }
            else
                _highscore.PostScore(_name, points, postURIs, secretKEY, null);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        return true;
    }

    /// <summary>
    /// END_CLAS maps back to CLASSIC and every other state to SURVIVAL; the local score is saved
    /// before scene 1 loads.
    /// </summary>
    private void LoadMainScene()
    {
        LoadingScreen.Instance.ShowLoadingScreen();
        GameState.curState = (GameState.curState == GameState.States.END_CLAS) ? GameState.States.CLASSIC : GameState.States.SURVIVAL;
        PostLocal();
        Application.LoadLevel(1);
    }

    /// <summary>
    /// States other than the three listed give an empty string.
    /// </summary>
    private string GetGameModeForFaceBook()
    {
        string gameMode = string.Empty;
        switch (GameState.curState)
        {
            case GameState.States.END_CLAS:
                gameMode = "classic";
                break;
            case GameState.States.END_SURV:
                gameMode = "survival";
                break;
            case GameState.States.STORY:
                gameMode = "story";
                break;
        }
        return gameMode;
    }

    private void PostFB()
    {
    }

    /// <summary>
    /// Sets the mode's high score to this round's points. END_CLAS uses the classic slot; every
    /// other state, story included, uses the survival slot.
    /// </summary>
    private void CheackHS()
    {
        if (GameState.curState == GameState.States.END_CLAS)
        {
            _playerState.highScoreClassic = points;
        }
        else
        {
            _playerState.highScoreSurviaval = points;
        }
    }

    private void SubmitHS()
    {
        Dictionary<string, string> highScores = new Dictionary<string, string>();
        highScores["scoreClss"] = _playerState.highScoreClassic.ToString();
        highScores["scoreSurv"] = _playerState.highScoreSurviaval.ToString();
    }
    /// <summary>
    /// The record uses PlayerState's current player name, which PostScore may have just replaced
    /// with _name.
    /// </summary>
    private void PostLocal()
    {
        LocalScoreStorage.AddScore(new LocalScoreStorage.ScoreRecord(PlayerState.Instance.playerName, points));
    }

}
