/*
 * Holds the PlayerPrefs key names for progress, settings, score, currency and store items in one
 * place, so every script that uses a key reads and writes the same stored entry.
 */
using UnityEngine;

public static class StaticKey 
{
    // for store user progress
    public static string LevelToPlay    = "LevelToPlay";
    /// <summary>
    /// Stored as an int. Menu enables this many level buttons plus one, and when no level button
    /// was clicked it selects this level number.
    /// </summary>
    public static string LevelCompleteByUser = "LevelCompleteByUser";
    public static string TotalLevel = "TotalLevel";
    
    // for store user setting
    public static string GameVolumeSlider = "GameVolumeSlider";
    public static string GameMusicToggle  = "GameMusicToggle";
    public static string GameSoundToggle  = "GameSoundToggle";
    
    // User Score
    public static string LevelScore      = "LevelScore";
    public static string LevelHighScoer  = "LevelHighScoer";
    
    // User Currency
    public static string UserCurrency     = "UserCurrency";
    
    // for Store
    public static string Product_RemoveAds  = "Product_RemoveAds";
    public static string Product_MP5        =  "Product_MP5";
    public static string Product_ShootGun   =  "Product_ShootGun";
    public static string Product_AK47       =  "Product_AK47";
    /// <summary>
    /// Menu reads this key as an int and treats any nonzero value as true, which hides the AK47
    /// button.
    /// </summary>
    public static string AK47RewardedButton  =  "AK47RewardedButton";
    /// <summary>
    /// Menu shows this int, defaulting to 0, as the number of videos still to watch.
    /// </summary>
    public static string Rewarded_Video_AK47 = "Rewarded_Video_AK47";
    
    public static string RestoreProducts    =   "RestoreProducts";  // ios Only
}
