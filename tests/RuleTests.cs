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
    public void ZonesBoxEveryMaskPixelWithinTheColourThresholdAndNearlyOpaque()
    {
        // The mask's red is off by 10 of 255, its blue is at alpha 200 of 255 and its green is
        // off by 25 of 255: only the red zone is made.
        Game game = Play.ToMode("Mode2Button", Play.Other);
        string screen = game.Do("wait 1", "click DefinitionClose", "click Zone : 0");
        Assert.Contains("Feedback: Bravo !", screen);
        Assert.Contains("CategoryCount: 1 / 3", screen);
        Assert.Contains("Zone : 1 takes no click", game.Do("click Zone : 1"));
        Assert.Contains("Zone : 2 takes no click", game.Do("click Zone : 2"));

        // Le second: the red zone starts in the mask's corner and its upper rows reach farther
        // left, the blue one's upper rows reach farther left; each box holds all its pixels, here
        // 60 x 10 at (0, 0) and 40 x 10 at (40, 20) on a document shown 6.67 times larger.
        screen = game.Do("wait 10", "click ContinueButton", "wait 4", "click Zone : 0");
        Assert.Contains("Zone : 0: image RGBA(0.000, 1.000, 0.000, 0.500), sprite none, 400x66.67 at (0, 0)", screen);
        screen = game.Do("click Zone : 1");
        Assert.Contains("Zone : 1: image RGBA(0.000, 1.000, 0.000, 0.500), sprite none, 266.67x66.67 at (266.67, 133.33)", screen);

        // Le vide has nothing to find in this mode, so it is passed on to the results.
        screen = game.Do("wait 5", "wait 5");
        Assert.Contains("ResultsCorrect: 2 / 3", screen);
    }
}
