/// <summary>
/// Subclass that keeps every base behaviour, adding no overrides or state.
/// </summary>
public class PS4StatsAndAchievements : StatsAndAchievements
{
    public PS4StatsAndAchievements() :
        base()
    {
    }
}
