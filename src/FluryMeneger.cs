/*
 * Reports gameplay analytics to Flurry from one component that persists across scenes. Awake keeps
 * the first instance and destroys any later copy, and Start opens the Flurry session with the
 * platform keys. Scene loads drive most reporting: entering a game scene logs the mode and story
 * level and starts the classic round timer. Reaching the end scene logs the round end, the classic
 * duration and the frozen cells and special items left in PlayerState. Turn timing and the
 * per-session round count live in fields, are sent through the shared LogEvent overloads, and the
 * round count goes out when the app pauses or quits.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Analytics;
using UnityEngine.SceneManagement;

public class FluryMeneger : MonoBehaviour {

    public string AndroidKey = "YOUR_FLURRY_ANDROID_API_KEY";
    public string IosKey = "YOUR_FLURRY_IOS_API_KEY";

    /// <summary>
    /// Set by the first Awake; any later copy finds it non-null and removes itself.
    /// </summary>
    private static FluryMeneger Instance;

    private int roundCount;
    private GameField gf;
    /// <summary>
    /// Time.time when a classic round began, or 0 in other modes; zero suppresses the duration log
    /// at the end scene.
    /// </summary>
    private float roudStartTime;
    /// <summary>
    /// Time of the previous TurnWasMade call; it stays 0 until the first turn, so that call logs
    /// nothing.
    /// </summary>
    private float lastTurn;
    /// <summary>
    /// Written by StartTurn and read by StopTurn; it is 0 until StartTurn runs.
    /// </summary>
    private float turnStartTime;

    private void Awake()
    {
        if(Instance != null)
        {
            // Destroyed at once, so the duplicate never reaches its own Start and opens a second
            // session.
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            FluryMeneger.Instance = this; 
        }

        roundCount = 0;
    }

    public static FluryMeneger getInstance()
    { return FluryMeneger.Instance; }

    private static class events
    {
        public const string facebook = "FACEBOOK_LOGIN";

        public const string mod = "GAMEMODE";
        public const string clssic = "CLASIC";
        public const string survival = "SURVIVAL";
        public const string story = "STORY";
        public static string levelsPopularity = "LvelsFrequency";

        public const string turnLength = "TIME_OF_TURN";

        public const string roundEnded = "ROUND_ENDED";

        public const string roundCount = "ROUNDS_PER_SESSION";

        public const string classicRoundLength = "CLASSSIC_ROUND_DURATION";

        public const string frozenCelsCount = "FROZEN_CELL_COUNT";

        public const string SpecialCristalsCount = "SpecialCristalsCount";

        public const string SountWasTurnedOff = "SOUND_MUTED";

        public const string ScoreWasPublished = "SCORE_PUBLISHED";

        public const string StoryModeLevelResults = "StoryMode_Level_Results";

    }

	// Use this for initialization
	void Start () {
        Flurry.Instance.StartSession(IosKey, AndroidKey);
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnApplicationPause(bool pauseSatus)
    {
        // Only the transition into pause reports; resuming passes false and sends nothing.
        if (pauseSatus)
            LogRoundCount();
    }

    void OnApplicationQuit()
    { LogRoundCount(); }

    public void IncreaseRoundCount()
    {
        roundCount++;
    }

    public void LogFacebookLogin()
    {
        LogEvent(events.facebook);
    }

    public void LogGameModeChanged()
    {
        Dictionary<string, string> p = new Dictionary<string, string>();
        // Any state other than these three leaves p empty, and the GAMEMODE event is still sent
        // without parameters.
        switch (GameState.curState)
        {
            case GameState.States.CLASSIC:
                p.Add(events.mod, events.clssic);
                break;
            case GameState.States.SURVIVAL:
                p.Add(events.mod, events.survival);
                break;
            case GameState.States.STORY:
                p.Add(events.mod, events.story);
                break;
        }

        LogEvent(events.mod, p);
    }

    void LogCurrentLevel()
    {
        if (LevelConstructor.instance != null && GameState.curState == GameState.States.STORY)
        {
            // The raw index is used here, while LogLevelResultsToFlurry adds 1: index 0 logs
            // "Level 0 started" but Level_Number "1".
            LogEvent("Level " + LevelConstructor.instance.curLevelIndex + " started");

            Dictionary<string, string> p = new Dictionary<string, string>();
            p.Add("number", string.Empty + LevelConstructor.instance.curLevelIndex);

            LogEvent(events.levelsPopularity, p);
        }
    }

    public void LogTurnLength(float t)
    {
        Dictionary<string, string> p = new Dictionary<string, string>();
        // The cast truncates toward zero, so 4.9 seconds is sent as "4".
        p.Add(events.turnLength, ((int)t).ToString());
        LogEvent(events.turnLength, p);
    }

    public void LogRoundEnded()
    {
        LogEvent(events.roundEnded);
    }

    void LogRoundCount()
    {
        Dictionary<string, string> p = new Dictionary<string, string>();
        p.Add(events.roundCount, roundCount.ToString());
        LogEvent(events.roundCount, p);
    }

    void OnLevelWasLoaded(int i)
    {
        string levelName = Application.loadedLevelName;

        if (levelName.Equals("gameScene") || levelName.Equals("StoryGameScene"))
        {
            LogGameModeChanged();

            LogCurrentLevel();

            // Only classic rounds record a start time; the zero for other modes is what the end
            // scene checks.
            if (GameState.curState == GameState.States.CLASSIC)
            {
                roudStartTime = Time.time;
            }
            else
            {
                roudStartTime = 0f;
            }
        }else if (levelName.Equals("endGameScene"))
        {
            LogRoundEnded();
            // The count is sent later, on pause or quit, not here.
            IncreaseRoundCount();
            if(roudStartTime > 0)
                LogClassRoundDuration(Time.time - roudStartTime);

            PlayerState ps = (PlayerState)FindObjectOfType(typeof(PlayerState));
            if(ps != null)
            {
                // Remaining amounts are total minus cleared, e.g. 5 frozen cells with 3 destroyed
                // logs 2.
                LogFrozenCells(ps.frozenCellsTotal - ps.frozenCellsDestroyed);
                LogSpetialCrystalCount(ps.collectedItemsTotal - ps.collectedItems);
            }
        }
    }

    void LogSpetialCrystalCount(int i)
    {
        Dictionary<string, string> p = new Dictionary<string, string>();
        p.Add(events.SpecialCristalsCount, i.ToString());
        LogEvent(events.SpecialCristalsCount, p);
    }

    public void LogSoundMuted()
    {
        LogEvent(events.SountWasTurnedOff);
    }

    public void LogScoreWasPublishedEvent()
    {
        LogEvent(events.ScoreWasPublished);
    }

    void LogClassRoundDuration(float t)
    {
        Dictionary<string, string> p = new Dictionary<string, string>();
        p.Add(events.classicRoundLength, t.ToString());
        LogEvent(events.classicRoundLength, p);
    }

    void LogFrozenCells(int count)
    {
        Dictionary<string, string> p = new Dictionary<string, string>();
        p.Add(events.frozenCelsCount, count.ToString());
        LogEvent(events.frozenCelsCount, p);
    }

    public void TurnWasMade()
    {
        // The interval is measured between consecutive calls: calls at 10.0 and 13.7 log "3".
        if (lastTurn > 0)
            LogTurnLength(Time.time - lastTurn);

        lastTurn = Time.time;
    }

    public void LogLevelResultsToFlurry(PlayerState ps)
    {
        string levelName = SceneManager.GetActiveScene().name;
        // Both the active scene name and the game state must indicate story mode.
        if (levelName.Equals("StoryGameScene") && GameState.curState == GameState.States.STORY)
        {
            // Completion is judged on points plus the buffered points, not on points alone.
            int pointsInTotal = ps.points+ps.pointsBuffer;

            Dictionary<string, string> p = new Dictionary<string, string>();
            p.Add("Level_Number", (LevelConstructor.instance.curLevelIndex+1).ToString());
            p.Add("Level_Completed", StarsHelper.isLevelCompleted(pointsInTotal).ToString());
            p.Add("Points", pointsInTotal.ToString ());

            // The leftover keys are added only when the level has such cells or items, so other
            // levels omit them.
            if (ps.frozenCellsTotal > 0)
            {
                int count = ps.frozenCellsTotal - ps.frozenCellsDestroyed;
                p.Add("Frozen_Cells_Left", count.ToString());
            }

            if (ps.collectedItemsTotal > 0)
            {
                int count = ps.collectedItemsTotal - ps.collectedItems;
                p.Add("Runes_Left", count.ToString());
            }

            LogEvent(events.StoryModeLevelResults, p);
        }
    }

    public void LogEvent(string eventId, bool timed = false)
    {
        if (timed)
        {
            Flurry.Instance.BeginLogEvent(eventId);
        }
        else
        {
            Flurry.Instance.LogEvent(eventId);
        }
    }

    public void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed = false)
    {
        if (Flurry.Instance != null)
        {
            if (timed)
            {
                Flurry.Instance.BeginLogEvent(eventId, parameters);
            }
            else
            {
                Flurry.Instance.LogEvent(eventId, parameters);
            }
        }
    }

    public void EndTimedEvent(string eventId)
    {
        Flurry.Instance.EndLogEvent(eventId);
    }

    public void StopTurn()
    {
        // If StartTurn was never called, this reports the whole time since startup.
        LogTurnLength(Time.time - turnStartTime);
    }

    public void StartTurn()
    {
        turnStartTime = Time.time;
    }
    
}
