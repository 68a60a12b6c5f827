/*
 * Static state that every scene reads and writes for the whole run, plus the folder names for
 * saved pictures and thin wrappers over PlayerPrefs integers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State shared by the scenes for the whole run, and the folder names of the saved pictures.
/// </summary>
public static class GlobalValues
{
    public static bool canMove, needToSave, isContinue, isNew;
    public static bool canDraw = true, isLoaded = true, isWorksLoaded = true, firstRun = true;
    public static int user_selected_image, user_selection_interest, scrollIndex, rate, rateCount;
    public static string worksSpriteName = string.Empty;

    public static int floral_Images_Count = 20;
    /// <summary>
    /// Field initializers run in order, so both arrays get 20 slots; changing floral_Images_Count
    /// later does not resize them.
    /// </summary>
    public static Sprite[] default_sprites = new Sprite[floral_Images_Count];
    public static Sprite[] loaded_sprites = new Sprite[floral_Images_Count];
    public static List<Sprite> myWorksIcons = new List<Sprite>();

    public static string myIconsDirName = "Icons", myOutlinesDirName = "Outlines", myBacksDirName = "Backs";
    public static string myWorkIconsDirName = "WorkIcons", myWorkOutlinesDirName = "WorkOutlines", myWorkBacksDirName = "WorkBacks";

    /// <summary>
    /// A key that was never set reads as 0, the PlayerPrefs.GetInt default.
    /// </summary>
    public static int getItem(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void setItem(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
