using UnityEngine;

public class FpsLimit : MonoBehaviour {

    [SerializeField]
    private int targetFramerate = 60;

    private static bool _isTargetFpsChanged = false;

    /// <summary>
    /// Indicates that desired value of the target framerate has been set.
    /// </summary>
    /// <value>
    /// If set to <c>true</c> target fps changed.
    /// </value>
    public static bool TargetFpsChanged {
        get {
            return _isTargetFpsChanged;
        }
    }
	
	void Awake () {
        // Vsync is switched off first because, while it is on, the frame rate target is ignored.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = targetFramerate;
        // Static, so once set it stays true across scenes and for later instances.
        _isTargetFpsChanged = true;
    }
	
}
