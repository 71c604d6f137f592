// The start: does the engine's part for the game's scripts. It starts the score server stand-in on
// 127.0.0.1, registers the scenes (Scenes.cs) and loads the first, then takes the user's actions
// from standard input, one a line, until its end, printing what the screen shows after each.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static ScoreServer Server;

    public static void Main()
    {
        Start();
        Console.Write(EngineHost.Describe());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0) Console.Write(Act(line.Trim()));
        }
        EngineHost.Quit();
    }

    /// <summary>Starts the score server once, registers the scenes and loads scene 0.</summary>
    public static void Start()
    {
        if (Server == null) Server = new ScoreServer(1);
        Scenes.Register(Server.Url);
        EngineHost.Boot();
        EngineHost.Run(1);
    }

    /// <summary>
    /// One action: click NAME, swipe left|right, type FIELD TEXT, key escape, wait SECONDS, or the
    /// board's score POINTS, break, offer and end in a game scene. Every action but wait is followed
    /// by a second of frames; then the screen is described.
    /// </summary>
    public static string Act(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2);
        string target = words.Length > 1 ? words[1] : string.Empty;
        Board board = UnityEngine.Object.FindObjectOfType<Board>();
        bool done = true;
        switch (words[0])
        {
            case "score":
                int points = 0;
                done = board != null && int.TryParse(target, out points);
                if (done) board.Turn(points);
                break;
            case "break":
                done = board != null && board.BreakFrozenCell();
                break;
            case "offer":
                done = board != null;
                if (done) board.OfferMore();
                break;
            case "end":
                done = board != null;
                if (done) board.EndRound();
                break;
            case "click":
                done = EngineHost.Click(target);
                break;
            case "swipe":
                done = target == "left" || target == "right";
                if (done) EngineHost.Swipe(target == "left");
                break;
            case "type":
                string[] field = target.Split(new[] { ' ' }, 2);
                done = EngineHost.Type(field[0], field.Length > 1 ? field[1] : string.Empty);
                break;
            case "key":
                done = target == "escape";
                if (done) EngineHost.Key(KeyCode.Escape);
                break;
            case "wait":
                float seconds;
                done = float.TryParse(target, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
                if (done) EngineHost.Run(seconds);
                return done ? EngineHost.Describe() : "not understood: " + line + "\n";
            default:
                done = false;
                break;
        }
        if (!done) return "not understood: " + line + "\n";
        EngineHost.Run(1);
        return EngineHost.Describe();
    }
}
