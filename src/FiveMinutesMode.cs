/*
 * Five-minute version of the time-limit mode. It sets a 300-second duration before the base
 * OnEnable runs and saves a new cleared-cube record when the count beats the stored one. On Amazon
 * it also posts the cleared count to a leaderboard.
 */
using UnityEngine;

public class FiveMinutesMode : TimeLimitMode
{    
    const float MODE_DURATION = 300f;

    public static FiveMinutesMode Instance;
    
    void Awake() {
        Instance = this;
    }
    
    void Start() {
        
    }
    
    protected override void OnEnable() {
        // Set before calling the base, so the base sees the five-minute duration.
        duration = MODE_DURATION;
        base.OnEnable();
    }
    
    protected override void CheckAndRecordRecord() {
        if( Game.Instance.RecordFiveMinutesModeClearedCubes < Game.Instance.NumClearedCubes ) {
            Game.Instance.RecordRecordFiveMinutesModeClearedCubes();
            Game.Instance.NewRecordScoreAchieved = true;
        }
    }
    
    protected override void SubmitClearedCubesToCloud() {
        if( App.Instance.AndroidPlatform == App.androidPlatform.Amazon ) {
            AGSLeaderboardsClient.SubmitScore( "GemistryClearedCubes5Minutes", Game.Instance.NumClearedCubes );
        }
    }
}
