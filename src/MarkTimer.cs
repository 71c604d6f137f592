using UnityEngine;

public class MarkTimer : MonoBehaviour {

	const float delayTime = 3f;
	static MarkTimer Instance;
	public GameField gf;
	private float time;

	// Use this for initialization
	void Start () {
		// Only one timer runs at a time. A newer one removes the older component.
		if(Instance != null)
		{
			DestroyImmediate(Instance);
		}
		Instance = this;
		time = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		// Once more than 3 seconds have passed, marks one random line and removes itself, so this
		// fires once.
		if(delayTime < time)
		{
			gf.MarkRandomLine();
			Destroy(this);
		}
		else{
			time += Time.deltaTime;
		}
	}
}
