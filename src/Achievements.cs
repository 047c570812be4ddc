/*
 * Marks an achievement as earned by setting its flag on the game's AchievementsInfo and saving 1
 * under the same name in PlayerPrefs, so the flag survives restarts.
 */
using UnityEngine;

public static class Achievements
{
    public enum Achievement
    {
        NoRotatingAround
    }

    public static void Achieved( Achievement achievement ) {
        switch( achievement ) {
            case Achievement.NoRotatingAround:
                AchievedNoRotatingAround();
                break;
        }
    }
    
    static void AchievedNoRotatingAround() {
        Game.Instance.AchievementsInfo.NoRotatingAround = true;

        PlayerPrefs.SetInt( "NoRotatingAround", 1 );
        
        if( App.Instance.AndroidPlatform == App.androidPlatform.Amazon ) {
            
        }
    }
}
