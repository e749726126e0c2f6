using Xunit;

/// <summary>
/// The rules that the jobs rest on, where no job test fails for them.
/// </summary>
public class RuleTests
{
    [Fact]
    public void TheScoreStaysWithin0And1000()
    {
        Game game = Play.ToMode("Mode1Button");
        // Le tract is fake: a wrong answer at 0 stays at 0.
        string screen = game.Do("click NotFakeButton");
        Assert.Contains("ScoreFeedback: -1", screen);
        Assert.Contains("Score: 0", screen);

        ScoreManager.Instance.AddScore(995);
        ScoreManager.Instance.AddScore(12);
        Assert.Equal(1000, ScoreManager.Instance.score);
    }

    [Fact]
    public void TheTimeBonusIsTheRoundedSecondsLeftAndNothingUnderHalfASecond()
    {
        Game game = Play.ToMode("Mode1Button");
        // 6.3 s left gives 6.
        string screen = game.Do("wait 3.5", "click FakeButton");
        Assert.Contains("TimerBonus: +6", screen);
        Assert.Contains("Score: 16", screen);

        // 0.4 s left on the next document gives nothing, and no bonus shows.
        screen = game.Do("wait 1.5", "key S", "wait 9.5", "click NotFakeButton");
        Assert.Contains("ScoreFeedback: +10", screen);
        Assert.Contains("Score: 26", screen);
        Assert.DoesNotContain("TimerBonus", screen);
    }

    [Fact]
    public void ZonesTakeMaskPixelsWithinTheColourThresholdAndNearlyOpaque()
    {
        // The mask's red is off by 10 of 255, its blue is at alpha 200 of 255 and its green is
        // off by 25 of 255: only the red zone is made.
        Game game = Play.ToMode("Mode2Button", Play.Other);
        string screen = game.Do("wait 1", "click DefinitionClose", "click Zone : 0");
        Assert.Contains("Feedback: Bravo !", screen);
        Assert.Contains("CategoryCount: 1 / 3", screen);
        Assert.Contains("Zone : 1 takes no click", game.Do("click Zone : 1"));
        Assert.Contains("Zone : 2 takes no click", game.Do("click Zone : 2"));
    }
}
