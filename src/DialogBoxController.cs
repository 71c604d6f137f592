/*
 * Shows a dialog on one of two panels and later removes the whole dialog object behind a closing
 * animation. The teardown coroutine picks the panel to animate by which one is active, so
 * buildDialog must have activated a panel first; when the narrow panel is inactive, the wide one
 * is animated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogBoxController : MonoBehaviour {

	public RuntimeAnimatorController destroyDialogBoxController;
    public GameObject DialogBoxPanel;
    public GameObject DialogBoxWidePanel;

	//DialogBox controller
	public void buildDialog(string title, string message, string negativeButtonTitle, ButtonAction.DialogBoxButtonAction negativeAction, string positiveButtonTitle, ButtonAction.DialogBoxButtonAction positiveAction){
        // A null or empty negative title picks the narrow single-button panel; any other title
        // picks the wide two-button panel. Both receive the same arguments.
        if (negativeButtonTitle != null && !negativeButtonTitle.Equals(string.Empty))
        {
            DialogBoxWidePanel.SetActive(true);
            DialogBoxWidePanel.GetComponent<DialogBox>().buildDialog(title, message, negativeButtonTitle, negativeAction, positiveButtonTitle, positiveAction);
        }
        else
        {
            DialogBoxPanel.SetActive(true);
            DialogBoxPanel.GetComponent<DialogBox>().buildDialog(title, message, negativeButtonTitle, negativeAction, positiveButtonTitle, positiveAction);
        }
	}
	
	public void destroyDialogBox (){
		StartCoroutine (destroyDialogBoxCorutine ());
	}
	
	IEnumerator destroyDialogBoxCorutine () {
        if (DialogBoxPanel.active)
        {
            DialogBoxPanel.GetComponent<Animator>().runtimeAnimatorController = destroyDialogBoxController;
        }
        else
        {
            DialogBoxWidePanel.GetComponent<Animator>().runtimeAnimatorController = destroyDialogBoxController;
        }
        // The half-second wait gives the closing controller time to play before this object is
        // destroyed.
        yield return new WaitForSeconds (0.5f);
		Destroy (gameObject);
	}
}
