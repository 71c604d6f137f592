// Stand-in for the engine's bridge to the Java plugins of the Android build: the player activity,
// the banner and interstitial ad plugin and the install ping. Each call is printed; none of them
// opens a network connection. The interstitial plugin hands back content made from its parameters.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;
        int increments;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
            if (args.Length > 0) Print("new", args);
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName == "currentActivity" ? "com.unity3d.player.UnityPlayerActivity" : className + "." + fieldName);
        }

        void Print(string methodName, object[] callArgs)
        {
            Console.WriteLine("java: " + className + "." + methodName + "(" + string.Join(", ", callArgs) + ")");
        }

        object Invoke(string methodName, object[] callArgs)
        {
            Print(methodName, callArgs);
            switch (methodName)
            {
                case "toString": return ToString();
                case "Incriment": increments++; return null;
                case "showBanner": return new AndroidJavaObject("com.elrenor.ads.BannerView");
                case "UnityGetIntegstitialContent": return "interstitial for " + callArgs[0];
                case "UnityShowFullScreen": return true;
                default: return null;
            }
        }

        public override string ToString()
        {
            return args.Length == 0 ? className : string.Join(" ", args.Take(2)) + " #" + increments;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
