using UnityEngine;

public class TenMinutesMode : TimeLimitMode
{
    private const float MODE_DURATION = 600f;

    public static TenMinutesMode Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {

    }

    protected override void OnEnable()
    {
        duration = MODE_DURATION;
        base.OnEnable();
    }

    protected override void CheckAndRecordRecord()
    {
        if (Game.Instance.RecordTenMinutesModeClearedCubes < Game.Instance.NumClearedCubes)
        {
            Game.Instance.RecordRecordTenMinutesModeClearedCubes();
            Game.Instance.NewRecordScoreAchieved = true;
        }
    }

    protected override void SubmitClearedCubesToCloud()
    {
#if UNITY_ANDROID
        if (App.Instance.AndroidPlatform == App.androidPlatform.Amazon)
        {

            AGSLeaderboardsClient.SubmitScore("GemistryClearedCubes10Minutes", Game.Instance.NumClearedCubes);

        }
#endif
    }
}
