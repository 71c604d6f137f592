using System;
using Soomla.Store;

/// <summary>
/// An achievement of the achievements menu. Its store good's balance says whether it is earned or
/// unlocked, so an unlock lasts.
/// </summary>
[Serializable]
public class GemsAchivment
{
	public string achivmentName;
	public string description;
	public string id;

	public bool isLocked
	{
		get { return StoreInventory.GetItemBalance(id) == 0; }
		set
		{
			if (value)
			{
				StoreInventory.TakeItem(id, StoreInventory.GetItemBalance(id));
			}
			else if (isLocked)
			{
				StoreInventory.GiveItem(id, 1);
			}
		}
	}
}
