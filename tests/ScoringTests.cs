using UnityEngine;
using Xunit;

// The scoring rules and branches an event rests on: what counts as a drift, the multiplier threshold of each
// mode, what a crash does, the timed events' limit, direction, repeat hits, and what game over saves and unlocks.
public class ScoringTests : EventTest
{
    [Theory]
    [InlineData(11, 12f, 3f, false, true)]
    [InlineData(11, -20f, 3f, false, true)]
    [InlineData(11, 11f, 3f, false, false)]
    [InlineData(11, 20f, 2f, false, false)]
    [InlineData(11, 20f, 10f, true, false)]
    [InlineData(7, 20f, 10f, false, false)]
    public void ADriftScoresWhenSidewaysFasterThan11MovingForwardOnAllWheels(int scene, float sideways, float forward, bool wheelOff, bool scores)
    {
        StartRun(scene);
        Car.GetComponent<Axles>().allWheels[2].onGround = !wheelOff;
        Slide(sideways, forward);
        Engine.RunSeconds(0.5f);

        Assert.Equal(scores, Points.currentNewDriftPoints > 0f);
        AssertNoErrors();
    }

    [Theory]
    [InlineData(11, 3000)]
    [InlineData(20, 2000)]
    public void TheMultiplierStepsUpAtTheModesThreshold(int scene, int threshold)
    {
        StartRun(scene);
        Slide(20f, 10f);
        Assert.True(Engine.RunUntil(() => Points.GetMultiplier() == 2, 600));

        Assert.InRange((float)Points.currentNewDriftPoints, threshold, threshold + 40f);
        AssertNoErrors();
    }

    [Theory]
    [InlineData(4f, "Collider", 18f, true)]
    [InlineData(4f, "Collider", 16f, false)]
    [InlineData(4f, "ColliderWall", 20f, false)]
    [InlineData(4f, "ColliderWall", 25f, true)]
    [InlineData(0.5f, "Collider", 25f, false)]
    public void ACrashBanksTheComboWhenHardEnoughAndPastTheFirstMultiplier(float driftSeconds, string carCollider, float speed, bool banks)
    {
        StartRun(11);
        Slide(20f, 10f);
        Engine.RunSeconds(driftSeconds);
        Slide(0f, 0f);
        float combo = Points.currentNewDriftPoints;

        Car.SendMessage("OnCollisionEnter", Hit(speed, carCollider));

        Assert.Equal(banks ? Banked(combo, 2) : 0, (int)Points.totalPoints);
        Assert.Equal(banks ? 0f : combo, (float)Points.currentNewDriftPoints);
        AssertNoErrors();
    }

    [Theory]
    [InlineData(6, 60f)]
    [InlineData(11, 120f)]
    public void ATimedEventEndsAtItsLimit(int scene, float limit)
    {
        StartRun(scene);
        Engine.RunSeconds(limit - 0.5f);
        Assert.Equal(GameStates.CURRENT_STATE.RUNNING, State);
        Engine.RunSeconds(1f);

        Assert.Equal(GameStates.CURRENT_STATE.GAME_OVER, State);
        AssertNoErrors();
    }

    [Fact]
    public void DriftingTheWrongWayScoresNothingUntilBackOnTrack()
    {
        StartRun(20);
        DriveTo(1, 2, 1);
        Slide(20f, 10f);
        Engine.RunFrames(1);
        Assert.Equal(0f, (float)Points.currentNewDriftPoints);
        Assert.NotNull(GameObject.Find("WarningGameHUD/Warning"));

        DriveTo(2);
        Assert.Null(GameObject.Find("WarningGameHUD/Warning"));
        Engine.RunFrames(1);
        Assert.True(Points.currentNewDriftPoints > 0f);
        AssertNoErrors();
    }

    [Theory]
    [InlineData("Obstacles/BonusBlock", 3f, 100)]
    [InlineData("Obstacles/Gong", 1.5f, 10)]
    [InlineData("Obstacles/Gong", 2.5f, 20)]
    public void ARepeatHitScoresOnlyAfterTheObstaclesCooldown(string obstacle, float gap, int points)
    {
        StartRun(11);
        for (int hit = 0; hit < 2; hit++)
        {
            GameObject piece = GameObject.Find(obstacle);
            piece.SendMessage("OnTriggerEnter", CarBody);
            piece.SendMessage("OnCollisionEnter", new Collision { collider = CarBody, relativeVelocity = new Vector3(5f, 0f, 0f) });
            Engine.RunSeconds(gap);
        }

        Assert.Equal(points, (int)Points.totalPoints + (int)Points.currentNewDriftPoints);
        AssertNoErrors();
    }

    [Theory]
    [InlineData(500000, 0)]
    [InlineData(500010, 1)]
    [InlineData(1000010, 2)]
    [InlineData(2000010, 3)]
    public void GameOverUnlocksTheSkillAchievementsAboveTheirScores(int score, int unlocked)
    {
        string[] skills = { GameAchievementNames.GoodSkills, GameAchievementNames.MadSkills, GameAchievementNames.InsaneSkills };
        StartRun(11);
        Points.totalPoints = score;

        Level.GameOver(true);
        Engine.RunFrames(1);

        for (int i = 0; i < skills.Length; i++)
        {
            Assert.Equal(i < unlocked, Achieved(skills[i]));
        }
        AssertNoErrors();
    }

    [Fact]
    public void APersonalBestStaysWhenALaterRunScoresLess()
    {
        SaveGame.SetInt("Mountain_Drift_Track_1_PB", 1000000);
        StartRun(30);
        Assert.Equal("1,000,000 pts", TextAt("PreGame/ScoreInfo/PersonalBest/Value"));
        Slide(20f, 10f);
        Engine.RunSeconds(1f);
        CrossFinishLine();

        Assert.True(Points.totalPoints > 0);
        Assert.Equal(1000000, SaveGame.GetInt("Mountain_Drift_Track_1_PB"));
        AssertNoErrors();
    }
}
