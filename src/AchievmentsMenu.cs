/*
 * Builds the achievements screen. On Start it logs an analytics event, shows the bonus score and
 * star count held by the shared achievements singleton, adds one menu item per configured
 * achievement under the layout, and lights up crystal images. The static Instance is set in Awake
 * and cleared in OnDestroy, so items can reach this menu's Blender object.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class AchievmentsMenu : MonoBehaviour
{
    public GemsAchivment[] gameAchivments;

    public GameObject AchievmentItemPrefab;

    public Text count;

    public RectTransform layout;

    public GameObject Blender;

    public static AchievmentsMenu Instance;

    public RectTransform ScrollableAreaRectTransform;

    public GameObject[] Crystals;

    public Sprite CrystalActive;


    public void OnBackButton()
    {
        // Returns to the scene at build index 0.
        Application.LoadLevel(0);
    }

    void DrawAchievmentsList()
    {
        foreach (GemsAchivment achivment in gameAchivments)
        {
            CreateAchivmentMenuItem(achivment);
        }
        
    }

    void DrawCrystals()
    {
        // Crystals needs at least nine entries. With a star count of 3, indices 0 to 2 get the
        // active sprite and the rest keep their current sprite.
        for (int i = 0; i < 9; i++)
        {
            if (GetStarsCount() >= i + 1)
                Crystals[i].GetComponent<Image>().sprite = CrystalActive;
        }
    }
    void Awake()
    {
        Instance = this;
    }
    void OnDestroy()
    {
        Instance = null;
    }
    void CreateAchivmentMenuItem(GemsAchivment achivment)
    {
        GameObject achievmentItem = Instantiate(AchievmentItemPrefab) as GameObject;
        // Passing true keeps the prefab's world position when it moves under the layout.
        achievmentItem.GetComponent<RectTransform>().SetParent(layout, true);
        achievmentItem.GetComponent<AhievmentsMenuItem>().SetParams(achivment);
    }

    void SetBonusScore(Text count)
    {
        count.text = GemsAchivmentsSingleton.Instance.BonusScore.ToString();
    }

    public void OnShareButton()
    {
    }

    decimal GetStarsCount()
    {
      return GemsAchivmentsSingleton.Instance.starCount;
    }

    // Use this for initialization
    void Start ()
    {
        FluryMeneger.getInstance().LogEvent("AchievmentsMenuOpened", false);
        SetBonusScore(count);
        DrawAchievmentsList();
        DrawCrystals();
    }

}
