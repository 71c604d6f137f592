using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example afresh for each test: the static state of the game and of the engine
/// stand-in is set back as at launch, and a new score server is started.
/// </summary>
public abstract class Play
{
    readonly StringWriter log = new StringWriter();

    /// <summary>Every static field of the game and the engine stand-in, with its value at launch.</summary>
    static readonly KeyValuePair<FieldInfo, object>[] launch = new[] { typeof(EngineHost).Assembly, typeof(MainMenu).Assembly }
        .SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToArray();

    protected Play(int latestVersion = 1)
    {
        foreach (KeyValuePair<FieldInfo, object> field in launch)
        {
            field.Key.SetValue(null, field.Value);
            if (field.Value is IList) ((IList)field.Value).Clear();
            if (field.Value is IDictionary) ((IDictionary)field.Value).Clear();
        }
        Console.SetOut(log);
        Program.Server = new ScoreServer(latestVersion);
        Program.Start();
    }

    protected string Log { get { return log.ToString(); } }

    protected static int Count(string text, string part) { return text.Split(part).Length - 1; }

    protected static int Balance(string itemId) { return Soomla.Store.StoreInventory.GetItemBalance(itemId); }

    protected static string Act(string line) { return Program.Act(line); }

    protected static string Load(string scene)
    {
        Application.LoadLevel(scene);
        return Act("wait 1");
    }

    /// <summary>Classic from the main menu: the first Play shows help, the second starts the round.</summary>
    protected static void ClassicRound()
    {
        Act("click Classic");
        Act("click Play");
        Act("click Play");
    }

    /// <summary>The end of a round as the game field leaves it.</summary>
    protected static string EndRound(GameState.States state, int points)
    {
        GameState.curState = state;
        PlayerState.Instance.points = points;
        return Load("endGameScene");
    }

    protected static void LoadStoryLevel(int level)
    {
        LevelConstructor.instance.LoadLevel(LevelsLoader.instance.levelsAsset.levels[level].levelData.text, level);
        GameState.curState = GameState.States.STORY;
    }

    protected static string EndStoryLevel(int level, int points)
    {
        LoadStoryLevel(level);
        return EndRound(GameState.States.STORY, points);
    }

    protected static void PostScore(string table, string name, int score)
    {
        WWWForm form = new WWWForm();
        form.AddField("name", name);
        form.AddField("score", score);
        new WWW(Program.Server.Url + table, form);
    }
}
