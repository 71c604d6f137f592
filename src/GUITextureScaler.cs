using UnityEngine;

public class GUITextureScaler : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // The scaled rectangle is computed once at start; later screen changes do not rescale it.
        GetComponent<GUITexture> ().pixelInset = Scaler.Instance.ScaleRect (GetComponent<GUITexture> ().pixelInset);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
