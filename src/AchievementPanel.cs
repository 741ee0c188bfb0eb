/*
 * Builds a scroll list of all non-secret achievements once at start, filling each row's title,
 * description, coin value and check box from AchievementManager. UpdateAchievements later
 * refreshes only the check boxes. It walks the same achievement array and skips secret entries, so
 * its running index lines up with the rows kept in items.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementPanel : MonoBehaviour {

    public UIScrollList uiScrollList;

    public GameObject ObjectiveItem;

    /// <summary>
    /// Rows in the same order as the non-secret achievements; UpdateAchievements indexes into this
    /// list by that order.
    /// </summary>
    List<GameObject> items  = new List<GameObject>();

	// Use this for initialization
	void Start () {
        print("Number of achievement in achievements: " + AchievementManager.Instance.Achievements.Length);
        foreach(Achievement ach in AchievementManager.Instance.Achievements)
        {
            if(ach.Secret == false)
            {
                GameObject instanceItem = Instantiate(ObjectiveItem, Vector3.zero, Quaternion.identity) as GameObject;
                instanceItem.transform.FindChild("Description").GetComponent<SpriteText>().Text = ach.Description;
                instanceItem.transform.FindChild("Title").GetComponent<SpriteText>().Text = ach.Name;
                instanceItem.transform.FindChild("CollectibleText").GetComponent<SpriteText>().Text = ach.CoinValue.ToString();
                if(ach.Earned)
                {
                    // Animation 0 of the check box marks an earned achievement and 1 an unearned
                    // one; UpdateAchievements uses the same mapping.
                    instanceItem.transform.FindChild("CheckBox").GetComponent<PackedSprite>().PlayAnim(0);
                }
                else
                {
                    instanceItem.transform.FindChild("CheckBox").GetComponent<PackedSprite>().PlayAnim(1);
                }
                items.Add(instanceItem);
            }
        }

        // Rows go into the scroll list only after every row has been built and filled.
        for(int i = 0; i < items.Count; i++)
        {
            uiScrollList.AddItem(items[i]);
        }
	}

    private void UpdateAchievements()
    {
        // Counts only non-secret achievements, so it equals the row's position in items. This
        // holds only while the achievement array and its Secret flags match what Start saw.
        int currentIndex = 0;
        foreach(Achievement ach in AchievementManager.Instance.Achievements)
        {
            if(ach.Secret)
                continue;
            if(ach.Earned)
            {
                items[currentIndex].transform.FindChild("CheckBox").GetComponent<PackedSprite>().PlayAnim(0);
            }
            else
            {
                items[currentIndex].transform.FindChild("CheckBox").GetComponent<PackedSprite>().PlayAnim(1);
            }
            currentIndex++;
        }
    }
}
