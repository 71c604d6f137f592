/*
 * Pulses its object with a looping scale tween while the game field is idle; once the field leaves
 * idle, it stops the tween, restores the original scale and removes itself.
 */
using UnityEngine;

public class Mark : MonoBehaviour {

	public GameField gf;
	GameObject mesh;
	Vector3 initScale;
	float shinnes;
	// Use this for initialization
	void Start () {

		initScale = transform.localScale;
		mesh = transform.gameObject;

		iTween.ScaleBy(this.gameObject, iTween.Hash("amount",new Vector3(1.2f,1.2f,1.2f),
		                                            "time",0.5f,"looptype",iTween.LoopType.pingPong,
		                                            "easetype",iTween.EaseType.easeOutBack,"name","MARK"));
	}

	void tweenOnUpdateCallBack(float newValue)
	{
	}
	
	// Update is called once per frame
	void Update () {
	
		if(gf.GetState() != GameField.State.idle)
		{
			iTween.StopByName(this.gameObject,"MARK",true);
			// The reset is needed because a ping-pong tween stopped midway can leave the object at
			// an in-between size.
			transform.localScale = initScale;
			Destroy(this);
		}

	}
}
