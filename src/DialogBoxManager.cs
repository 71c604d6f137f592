using UnityEngine;

public class DialogBoxManager : MonoBehaviour {

    public GameObject DialogBoxPrefab;
	
	//DialogBox manager singletone
	public static DialogBoxManager Instance;
	[HideInInspector]
	public GameObject DialogBox;	//storing reference to the created object

	/// <summary>
	/// Only the first instance survives scene loads. Any later copy destroys itself at once, so
	/// Instance keeps pointing to one manager.
	/// </summary>
	void Awake()
	{
		//If "Instance" was left empty...
		if (Instance == null)
		{
			//Set it to this component
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}
		//Else, we don't need to have more than one of these...
		else
			//Destroy 'this' instance
			DestroyImmediate(gameObject);


	}

	public void destroyDialogBox(){
		try {
			// Closes every open dialog in the scene, not only the last one created. Errors are
			// logged, not rethrown.
			DialogBoxController[] dialogBoxControllerArray = FindObjectsOfType<DialogBoxController>();
			if(dialogBoxControllerArray != null){
				foreach(DialogBoxController controller in dialogBoxControllerArray){
					controller.destroyDialogBox();
				}
			}
		} catch (System.Exception e) {
			Debug.LogException(e);
		}

	}





    public void createDialogBox(string title, string message, string negativeText, ButtonAction.DialogBoxButtonAction negativeAction, string positiveText, ButtonAction.DialogBoxButtonAction positiveAction)
    {
        // Holds only the most recently created dialog.
        DialogBox = (GameObject)Instantiate(DialogBoxPrefab);
        DialogBox.GetComponent<DialogBoxController>().buildDialog(title, message, negativeText, negativeAction, positiveText, positiveAction);
    }
	
}
