/*
 * Plays the shipped game through whole runs, one test per job, and checks the text each step puts
 * on screen. Each test gets a Game from Play, sends it commands such as clicks on named objects,
 * key presses and waits, and matches the screen listing that Do returns. Play.Grid reads the row
 * of result squares out of a listing, so the colour given to each document can be compared as a
 * list.
 */
using Xunit;

/// <summary>
/// One test a job, played through the example's scene and commands on the shipped data.
/// </summary>
public class JobTests
{
    [Fact]
    public void TheMenuLeadsFromTheStartScreenToTheFirstDocument()
    {
        Game game = Play.Start(Play.Shipped);
        Assert.Contains("GameTitle: Vrai ou fake ?", game.Do("wait 0.1"));

        // Each click is followed by a one-second wait, so the panel being replaced has gone before
        // the checks run; the DoesNotContain checks show that the old panel left.
        string screen = game.Do("click PlayButton", "wait 1");
        Assert.Contains("IntroTitle: Vrai ou fake ?", screen);
        Assert.DoesNotContain("GameTitle", screen);

        screen = game.Do("click IntroClose", "wait 1");
        Assert.Contains("Chapter1Label: S'informer en ligne", screen);
        Assert.DoesNotContain("IntroTitle", screen);

        screen = game.Do("click Chapter1", "wait 1");
        Assert.Contains("IntroTitle: S'informer en ligne", screen);
        Assert.Contains("IntroDescription: Articles, tracts, publications", screen);

        screen = game.Do("click IntroClose", "wait 1");
        Assert.Contains("Mode2ButtonLabel: Premier indice", screen);

        // The mode first shows only its title, and the document image appears after one more
        // click.
        screen = game.Do("click Mode1Button", "wait 1");
        Assert.Contains("ModeTitleText: Vrai ou fake", screen);
        Assert.DoesNotContain("BaseImage", screen);

        // A click with no target name still counts as a press of the mouse button, and that press
        // is enough to move past the title.
        screen = game.Do("click", "wait 1");
        Assert.DoesNotContain("ModeTitleText", screen);
        Assert.Contains("BaseImage: image white, sprite tract", screen);
        Assert.Contains("FakeButtonLabel: Fake", screen);
    }

    [Fact]
    public void TrueFalseScoresEachAnswerLocksTheButtonsAndCountsTheResults()
    {
        // The first click answers the tract, so ToMode has to leave the first document on screen.
        Game game = Play.ToMode("Mode1Button");

        // Le tract is fake: right, 10 + a bonus of 10 for the time left.
        string screen = game.Do("click FakeButton");
        Assert.Contains("sound: Good_Feedback", screen);
        Assert.Contains("Score: 20", screen);
        Assert.Contains("ScoreFeedback: +20", screen);
        Assert.Contains("Stamp: FAKE", screen);
        Assert.Contains("FakeButton: image grey", screen);

        // After an answer both buttons are locked: this second click is refused, the screen
        // reports it, and the score stays at 20.
        screen = game.Do("click NotFakeButton");
        Assert.Contains("NotFakeButton takes no click", screen);
        Assert.Contains("Score: 20", screen);

        // L'article is reliable: wrong.
        screen = game.Do("wait 5");
        // Five seconds take the game through the countdown to the next document, where the buttons
        // are white and usable again.
        Assert.Contains("sprite article", screen);
        Assert.Contains("FakeButton: image white", screen);
        screen = game.Do("click FakeButton");
        Assert.Contains("sound: Bad_Feedback", screen);
        // A wrong answer costs one point: 20 − 1 = 19.
        Assert.Contains("Score: 19", screen);
        // There is one grid square per document: the tract was right, the article wrong, and the
        // publication has no answer yet.
        Assert.Equal(new[] { "green", "red", "white" }, Play.Grid(screen));

        // La publication is fake: wrong.
        game.Do("wait 5", "click NotFakeButton");
        // The third answer is also wrong, so the score is 19 − 1 = 18, one document of three is
        // right, and the bad ending plays its sound and shows its text.
        screen = game.Do("wait 5");
        Assert.Contains("sound: Bad_Score", screen);
        Assert.Contains("ResultsCorrect: 1 / 3", screen);
        Assert.Contains("ResultsScore: 18", screen);
        Assert.Contains("BadFeedbackText", screen);
        Assert.DoesNotContain("GoodFeedbackText", screen);
        // The stamps show the player's choices.
        Assert.Contains("GridPart(Clone): image green, sprite none, 40x40 at (0, 0)\nStamp: FAKE\nGridPart(Clone): image red, sprite none, 40x40 at (0, 0)\nStamp: FAKE\nGridPart(Clone): image red, sprite none, 40x40 at (0, 0)\n", screen);
    }

    [Fact]
    public void FirstEvidenceFindsTheZonesOfEachCategoryFromTheMask()
    {
        Game game = Play.ToMode("Mode2Button");
        // FirstEvidence asks for the elements of one category at a time and opens that category's
        // definition first; no zone is listed until the definition is closed.
        string screen = game.Do("wait 1");
        // Le tract: two elements of Source, then one of Date.
        Assert.Contains("Category: Source", screen);
        Assert.Contains("CategoryCount: 0 / 2", screen);
        Assert.Contains("DefinitionTitle: Source", screen);
        Assert.DoesNotContain("Zone", screen);

        // Zone 0 is a Source element. Its size and place are the mask rectangle times 3.75: 30 ×
        // 3.75 = 112.5, 20 × 3.75 = 75 and 10 × 3.75 = 37.5. Its alpha of 0.5 keeps the green from
        // matching a named colour, so it prints as channels.
        screen = game.Do("click DefinitionClose", "click Zone : 0");
        Assert.DoesNotContain("DefinitionTitle", screen);
        Assert.Contains("Feedback: Bravo !", screen);
        Assert.Contains("CategoryCount: 1 / 2", screen);
        // The mask's red rectangle, 30 x 20 pixels at (10, 10), on a document shown 3.75 times larger.
        Assert.Contains("Zone : 0: image RGBA(0.000, 1.000, 0.000, 0.500), sprite none, 112.5x75 at (37.5, 37.5)", screen);

        // A second click on a zone already found neither scores nor counts again.
        screen = game.Do("click Zone : 0");
        Assert.Contains("Feedback: Vous avez déjà trouvé cet élément", screen);
        Assert.Contains("CategoryCount: 1 / 2", screen);

        // Zone 2 belongs to Date rather than the current Source, so it costs a point and turns the
        // tract's grid square red at once.
        screen = game.Do("click Zone : 2");
        Assert.Contains("Feedback: Mauvaise réponse... -1 pt", screen);
        Assert.Equal("red", Play.Grid(screen)[0]);

        // Finding the second of two Source elements completes that category and moves on to Date,
        // with a fresh count and its definition.
        screen = game.Do("click Zone : 1");
        Assert.Contains("Category: Date", screen);
        Assert.Contains("CategoryCount: 0 / 1", screen);
        Assert.Contains("DefinitionTitle: Date", screen);

        screen = game.Do("click DefinitionClose", "click Zone : 2");
        Assert.Contains("CategoryCount: 1 / 1", screen);

        // L'article: Date again, and its definition is not shown twice.
        screen = game.Do("wait 5");
        Assert.Contains("sprite article", screen);
        Assert.Contains("Category: Date", screen);
        Assert.DoesNotContain("DefinitionTitle", screen);
        game.Do("click Zone : 0");

        screen = game.Do("wait 5");
        // The tract had a wrong click, so only the article counts: 1 of 2.
        Assert.Contains("ResultsCorrect: 1 / 2", screen);
        Assert.Equal(new[] { "red", "green" }, Play.Grid(screen));
        Assert.Contains("BadFeedbackText", screen);
    }

    [Fact]
    public void MultipleEvidencesAsksTheModeThreeCategories()
    {
        Game game = Play.ToMode("Mode3Button");
        // L'article, then La publication.
        string screen = game.Do("wait 1");
        Assert.Contains("sprite article", screen);
        Assert.Contains("Category: Auteur", screen);
        Assert.Contains("DefinitionTitle: Auteur", screen);

        screen = game.Do("click DefinitionClose", "click Zone : 0");
        Assert.Contains("Category: Ton", screen);
        Assert.Contains("DefinitionTitle: Ton", screen);

        game.Do("click DefinitionClose", "click Zone : 1");
        // The extra second gets the game past the countdown and into the publication.
        screen = game.Do("wait 5", "wait 1");
        Assert.Contains("sprite publication", screen);
        Assert.Contains("Category: Ton", screen);
        Assert.DoesNotContain("DefinitionTitle", screen);

        // The publication asks for Ton before Auteur, so the order of categories follows each
        // document.
        screen = game.Do("click Zone : 0");
        Assert.Contains("Category: Auteur", screen);
        game.Do("click Zone : 1");

        screen = game.Do("wait 5");
        // There was no wrong click in either document, which gives 2 of 2 and the good ending.
        Assert.Contains("sound: Good_Score", screen);
        Assert.Contains("ResultsCorrect: 2 / 2", screen);
        Assert.Contains("GoodFeedbackText: Bravo, sans faute !", screen);
    }

    [Fact]
    public void RunningOutOfTimeMarksTheDocumentWrongAndContinueGoesOn()
    {
        Game game = Play.ToMode("Mode1Button");
        // The time limit falls between 9.5 and 10.5 seconds after ToMode returns: nothing shows at
        // the first check, and the timeout shows after one more second.
        string screen = game.Do("wait 9.5");
        Assert.DoesNotContain("OutOfTimeText", screen);

        screen = game.Do("wait 1");
        Assert.Contains("sound: OutOfTime", screen);
        Assert.Contains("OutOfTimeText: Temps écoulé !", screen);
        // The timer bar has shrunk to zero width, and the unanswered document counts as wrong.
        Assert.Contains("TimerBar: image green, sprite none, 0x20", screen);
        Assert.Equal("red", Play.Grid(screen)[0]);

        // Continue leads into the same countdown as an answer does, and after it the new
        // document's timer bar is no longer empty.
        screen = game.Do("click ContinueButton", "wait 5");
        Assert.DoesNotContain("OutOfTimeText", screen);
        Assert.Contains("sprite article", screen);
        Assert.DoesNotContain("TimerBar: image green, sprite none, 0x20", screen);
    }

    [Fact]
    public void TheCountdownLeadsToTheNextDocumentAndTheSKeySkipsIt()
    {
        Game game = Play.ToMode("Mode1Button");
        game.Do("click FakeButton");
        // Two and a half seconds after the answer the document is gone, and the countdown between
        // documents shows 3.
        string screen = game.Do("wait 2.5");
        Assert.Contains("TransitionTitle: PROCHAIN DOCUMENT : ", screen);
        Assert.Contains("CountDown: 3", screen);
        Assert.DoesNotContain("BaseImage", screen);

        // S is held for one frame; 0.3 seconds later the next document is already up, well before
        // the countdown would have ended.
        screen = game.Do("key S", "wait 0.3");
        Assert.DoesNotContain("TransitionTitle", screen);
        Assert.Contains("sprite article", screen);
    }

    [Fact]
    public void TheDocumentListShowsEveryDocumentAndStartsFirstEvidence()
    {
        Game game = Play.Start(Play.Shipped);
        string screen = game.Do("click DocumentsButton", "wait 1");
        // The trailing newline makes each name match as a whole, not as the start of a longer
        // name.
        Assert.Contains("DocumentName: Le tract\n", screen);
        Assert.Contains("DocumentName: L'article\n", screen);
        Assert.Contains("DocumentName: La publication\n", screen);
        Assert.DoesNotContain("GameTitle", screen);

        // Entries are copies whose names end in (Clone); clicking the first one starts
        // FirstEvidence on the tract, as its Source category shows.
        screen = game.Do("click DocumentEntry(Clone)", "wait 1");
        Assert.DoesNotContain("DocumentName", screen);
        Assert.Contains("Category: Source", screen);
        Assert.Contains("sprite tract", screen);
    }
}
