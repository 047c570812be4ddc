/// <summary>
/// Serializable holder of one flag per achievement, true once earned.
/// </summary>
[System.Serializable]
public class AchievementsList
{
    public bool NoRotatingAround;
}
