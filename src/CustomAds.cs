using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// House ads for the maker's other apps, shown in the left column of the gallery every adOffset slots.
/// </summary>
public class CustomAds : MonoBehaviour
{
    // Must be even, as ads are only placed in left slots.
    public int adOffset = 6;
    public Sprite[] appIcons;
    public string[] appUrls;
    public Dictionary<int, int> DisplayAdsIndex = new Dictionary<int, int>();

    public int RandomAdsIndex()
    {
        return Random.Range(0, appIcons.Length);
    }

    public void switchAds(GameObject tile)
    {
        // Ad tiles are named by their slot.
        int slot = int.Parse(tile.name);
        int next = (DisplayAdsIndex[slot] + 1) % appIcons.Length;
        DisplayAdsIndex[slot] = next;
        tile.transform.GetChild(1).GetComponent<Image>().sprite = appIcons[next];
    }
}
