// Stand-in for the analytics SDK: prints each session start and event with its parameters
// instead of sending them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Analytics
{
    /// <summary>
    /// Events and the session start are only printed to the console; the real SDK sends them to its
    /// analytics service.
    /// </summary>
    public class Flurry
    {
        public static readonly Flurry Instance = new Flurry();

        /// <summary>
        /// Both API keys are ignored, while the real SDK starts its session with the key of the
        /// running platform.
        /// </summary>
        public void StartSession(string iosApiKey, string androidApiKey) { Console.WriteLine("analytics: session started"); }
        public void LogEvent(string eventId) { Print("event", eventId, null); }
        public void LogEvent(string eventId, Dictionary<string, string> parameters) { Print("event", eventId, parameters); }
        public void BeginLogEvent(string eventId) { Print("timed event", eventId, null); }
        public void BeginLogEvent(string eventId, Dictionary<string, string> parameters) { Print("timed event", eventId, parameters); }
        public void EndLogEvent(string eventId) { Print("end of event", eventId, null); }

        static void Print(string kind, string eventId, Dictionary<string, string> parameters)
        {
            string p = parameters == null ? "" : " {" + string.Join(", ", parameters.Select(e => e.Key + "=" + e.Value)) + "}";
            Console.WriteLine("analytics: " + kind + " " + eventId + p);
        }
    }
}
