using Soomla.Store;
using UnityEngine;

/// <summary>
/// The achievement counters, kept in PlayerPrefs: the golden coins earned as rewards, the star
/// counter and the boosters used. The seventh booster used earns the "Richie Rich" achievement.
/// </summary>
public class GemsAchivmentsSingleton
{
	private static GemsAchivmentsSingleton instance;

	public static GemsAchivmentsSingleton Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GemsAchivmentsSingleton();
			}
			return instance;
		}
	}

	public int BonusScore
	{
		get { return PlayerPrefs.GetInt("bonus_score", 0); }
		set { PlayerPrefs.SetInt("bonus_score", value); }
	}

	public int starCount
	{
		get { return PlayerPrefs.GetInt("star_count", 0); }
		set { PlayerPrefs.SetInt("star_count", value); }
	}

	public void OnBonuseUsed(string itemId)
	{
		int used = PlayerPrefs.GetInt("bonuses_used", 0) + 1;
		PlayerPrefs.SetInt("bonuses_used", used);
		if (used == 7)
		{
			StoreInventory.GiveItem(GemsAssets.Achievment9ItemId, 1);
		}
	}
}
