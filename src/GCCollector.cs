/*
 * Keeps one persistent instance that forces a full garbage collection and unloads unused assets at
 * startup and after each scene load, logging managed memory before and after.
 */
using System;
using UnityEngine;

public class GCCollector : MonoBehaviour {

    private static GCCollector Instance;

    public static bool isAddedOnScene;

    private void Awake()
    {
        if(Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Instance = this;
    }

    void Start () {

        isAddedOnScene = true;

        GCCollect();
	}

    void OnLevelWasLoaded(int level)
    {
        GCCollect();
    }

    void GCCollect()
    {
        Debug.Log("Total Memory:" + GC.GetTotalMemory(false));
        GC.Collect();
        GC.WaitForPendingFinalizers();
        // The second pass reclaims objects whose finalizers ran during the wait.
        GC.Collect();
        Resources.UnloadUnusedAssets();
        Debug.Log("Total Memory after collect:" + GC.GetTotalMemory(false));
    }
}
