using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One panel of the dialog prefab: shows the title and message and gives its buttons their
/// actions. The positive button shows only when it has a title; on the one-button panel the
/// negative button is the close button.
/// </summary>
public class DialogBox : MonoBehaviour
{
	public Text title;
	public Text message;
	public Button positiveButton;
	public Button negativeButton;

	public void buildDialog(string title, string message, string negativeButtonTitle, ButtonAction.DialogBoxButtonAction negativeAction, string positiveButtonTitle, ButtonAction.DialogBoxButtonAction positiveAction)
	{
		this.title.text = title;
		this.message.text = message;
		bool hasPositiveButton = !string.IsNullOrEmpty(positiveButtonTitle);
		positiveButton.gameObject.SetActive(hasPositiveButton);
		if (hasPositiveButton)
		{
			SetButton(positiveButton, positiveButtonTitle, positiveAction);
		}
		SetButton(negativeButton, negativeButtonTitle, negativeAction);
	}

	void SetButton(Button button, string buttonTitle, ButtonAction.DialogBoxButtonAction action)
	{
		Text label = button.GetComponentInChildren<Text>();
		if (label != null && !string.IsNullOrEmpty(buttonTitle))
		{
			label.text = buttonTitle;
		}
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(() =>
		{
			if (action != null)
			{
				action();
			}
		});
	}
}
