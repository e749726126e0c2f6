/*
 * Results screen shown when a mode ends. It shows the score and rebuilds the progress grid, then
 * colors each document's part green or red and counts the correct ones. FirstEvidence and
 * MultipleEvidences judge a document by its fullCorrect flag. TrueFalse compares the player's fake
 * choice with the document's real one and stamps the parts with those choices. The summary reads
 * "correct / total", and the good feedback fades in only when all documents are correct.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayScore : Displayable
{
    public static DisplayScore Instance;

    public DisplayGrid displayGrid;

    public GameObject mode1_Group;

    public Text uiText_CorrectElements;
    public Text uiText_Score;
    public Displayable goodFeedback_Obj;
    public Displayable badFeedback_Obj;

    private void Awake()
    {
        Instance = this;
    }

    public void Display(Mode mode)
    {
        FadeIn();

        goodFeedback_Obj.Hide();
        badFeedback_Obj.Hide();
        uiText_Score.text = ScoreManager.Instance.score.ToString() + "";
        // InitProgressBar resets every part to white, so the colors below must be set after it.
        displayGrid.InitProgressBar();
        switch (mode)
        {
            case Mode.Menu:
                break;
            case Mode.TrueFalse:
                Mode_TrueFalse();
                break;
            case Mode.FirstEvidence:
                Mode_FirstEvidence();
                break;
            // MultipleEvidences is scored the same way as FirstEvidence.
            case Mode.MultipleEvidences:
                Mode_FirstEvidence();
                break;
        }
    }
    void Mode_FirstEvidence()
    {
        int correctAnswer = 0;

        for (int i = 0; i < ModeManager.Instance.CurrentMode.currentDocuments.Count; i++)
        {
            var doc = ModeManager.Instance.CurrentMode.currentDocuments[i];
            if (doc.fullCorrect)
            {
                displayGrid.gridParts[i].image.color = Color.green;
                correctAnswer++;
            }
            else
            {
                displayGrid.gridParts[i].image.color = Color.red;
            }
        }

        uiText_CorrectElements.text = correctAnswer.ToString() + " / " + ModeManager.Instance.CurrentMode.currentDocuments.Count.ToString();
        // Example: 2 fully correct out of 3 shows "2 / 3" with the bad feedback; with no
        // documents, 0 equals 0 and the good feedback shows.
        if (correctAnswer == ModeManager.Instance.CurrentMode.currentDocuments.Count)
        {
            goodFeedback_Obj.FadeIn();
            SoundManager.Instance.PlaySound(SoundManager.Sound.Good_Score);
        }
        else
        {
            SoundManager.Instance.PlaySound(SoundManager.Sound.Bad_Score);
            badFeedback_Obj.FadeIn();
        }
    }
    void Mode_TrueFalse()
    {
        int correctAnswer = 0;

        for (int i = 0; i < ModeManager.Instance.CurrentMode.currentDocuments.Count; i++)
        {
            var doc = ModeManager.Instance.CurrentMode.currentDocuments[i];
            // Indexes the player's choices by document position, so that list needs an entry for
            // every current document.
            if (TrueFalseMode.Instance.playerSetFake[i])
            {
                displayGrid.gridParts[i].ShowStamp();
            }
            else
            {
                displayGrid.gridParts[i].HideStamp();
            }
            // A match counts either way: a document the player marked fake that is fake in the
            // data is as correct as an unmarked document that is not fake.
            if (TrueFalseMode.Instance.playerSetFake[i] == doc.fake)
            {
                displayGrid.gridParts[i].image.color = Color.green;
                correctAnswer++;
            }
            else
            {
                displayGrid.gridParts[i].image.color = Color.red;
            }
        }

        uiText_CorrectElements.text = correctAnswer.ToString() + " / " + ModeManager.Instance.CurrentMode.currentDocuments.Count.ToString();
        if (correctAnswer == ModeManager.Instance.CurrentMode.currentDocuments.Count)
        {
            SoundManager.Instance.PlaySound(SoundManager.Sound.Good_Score);
            goodFeedback_Obj.FadeIn();
        }
        else
        {
            SoundManager.Instance.PlaySound(SoundManager.Sound.Bad_Score);
            badFeedback_Obj.FadeIn();
        }
    }
}
