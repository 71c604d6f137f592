/*
 * Keeps one object alive across scene loads. On start it passes the current Android activity and
 * the url field to a Java plugin class's SendStataAsync call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Istata : MonoBehaviour
{
    public static Istata Instance;
    public string url = "http://stats.example:32718/api/user/add/android";

    void Awake()
    {
        // A duplicate created when a scene loads again destroys itself, so only the first instance
        // persists.
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
    }

    void Start()
    {
        AndroidJavaClass plugin = new AndroidJavaClass("com.elrenor.istata.StataSender");
        plugin.Call("SendStataAsync", getCurrentActivity(), url);
    }

    private static AndroidJavaObject getCurrentActivity()
    {
        // The activity is read from the static currentActivity field of Unity's Android player
        // class.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        return activity;
    }

}
