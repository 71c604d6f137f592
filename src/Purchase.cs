using UnityEngine;

/// <summary>
/// One offer of the market; Market adds one to its object per offer, so the offer's name is a
/// field of its own.
/// </summary>
public class Purchase : MonoBehaviour
{
	public enum Curencies
	{
		Dollar,
		BonusPoint
	}

	public Sprite icon;
	public new string name;
	public string description;
	public float cost;
	public string purchaseId;
	public Curencies curency;
	public string titleSearchKey;
	public string descriptionSearchKey;
}
