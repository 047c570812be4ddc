using UnityEngine;

public class OneMinuteMode : TimeLimitMode
{
    private const float MODE_DURATION = 60f;

    public static OneMinuteMode Instance;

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
        if (Game.Instance.RecordOneMinuteModeClearedCubes < Game.Instance.NumClearedCubes)
        {
            Game.Instance.RecordRecordOneMinuteModeClearedCubes();
            Game.Instance.NewRecordScoreAchieved = true;
        }
    }

    protected override void SubmitClearedCubesToCloud()
    {
#if UNITY_ANDROID
        if (App.Instance.AndroidPlatform == App.androidPlatform.Amazon)
        {

            AGSLeaderboardsClient.SubmitScore("GemistryClearedCubes1Minute", Game.Instance.NumClearedCubes);

        }
#endif
    }
}
