/*
 * Base for the game modes: it picks the current chapter's documents that belong to this mode,
 * shows them one at a time, and ends with the results screen. StartMode resets the index, lock and
 * score and builds the progress grid. ShowCurrentDocument puts the document on screen and starts
 * the timer. InvokeGoToNextDocument waits 1.5 seconds, then GoToNextDocument shows a countdown
 * whose end shows either the next document or the results. Subclasses such as CategoryMode
 * override ShowCurrentDocument, FoundElement and DisplayFeedback.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModeBehavior : MonoBehaviour
{
    public Mode mode;
    public int documentIndex;

    public GameObject mainCanvas_Group;

    public Document CurrentDocument
    {
        get
        {
            return currentDocuments[documentIndex];
        }
    }
    public Category currentCategory;

    /// <summary>
    /// While true, document element clicks are ignored; StartMode and GoToNextDocument clear it.
    /// </summary>
    public bool locked;

    public List<Document> currentDocuments;

    public int correctAnswers;

    public virtual void StartMode()
    {
        documentIndex = 0;

        mainCanvas_Group.SetActive(true);

        locked = false;
        // Must come before InitProgressBar and DocumentCount, which read currentDocuments.
        GetDocuments();


        ScoreManager.Instance.ResetScore();

        MainCanvas.Instance.displayGrid.InitProgressBar();

        // With no document for this mode in the chapter, the results follow at once.
        if (DocumentCount == 0)
        {
            DisplayScore.Instance.Display(mode);
            return;
        }
        ShowCurrentDocument();
    }

    public virtual void ShowCurrentDocument()
    {
        MainCanvas.Instance.FadeIn();
        DisplayDocument.Instance.Display(currentDocuments[documentIndex]);
        MainCanvas.Instance.displayGrid.UpdateUI();

        Timer.Instance.StartTimer();

        // Each showing starts the document as fully correct and paints its grid part green.
        ModeManager.Instance.CurrentMode.CurrentDocument.fullCorrect = true;
        ModeManager.Instance.CurrentMode.UpdateUI();
    }

    public void InvokeGoToNextDocument()
    {
        Timer.Instance.StopTimer();
        // Cancelling first means several calls within the delay advance only one document.
        CancelInvoke("GoToNextDocument");
        Invoke("GoToNextDocument", 1.5f);
    }
    public void GoToNextDocument()
    {
        if (Timer.Instance.outOfTimeDisplayable.visible)
        {
            Timer.Instance.outOfTimeDisplayable.FadeOut();
        }
        locked = false;
        // Example: with 3 documents, moving from index 2 to 3 equals DocumentCount and leads to
        // the results instead of another document.
        documentIndex++;

        MainCanvas.Instance.FadeOut();

        if (documentIndex == DocumentCount)
        {
            // Each handler removes itself when it runs, so the delegate does not pile up handlers
            // from earlier documents.
            DisplayTransition.Instance.onFinishCountDown += HandleOnFinishCountDown_Score;
            DisplayTransition.Instance.Display("RESULTATS : ");
            
        }
        else
        {
            DisplayTransition.Instance.onFinishCountDown += HandleOnFinishCountDown_NextDocument;
            DisplayTransition.Instance.Display("PROCHAIN DOCUMENT : ");
        }
    }

    private void HandleOnFinishCountDown_Score()
    {
        DisplayScore.Instance.Display(mode);
        DisplayTransition.Instance.onFinishCountDown -= HandleOnFinishCountDown_Score;
    }

    public virtual void HandleOnFinishCountDown_NextDocument()
    {
        DisplayTransition.Instance.onFinishCountDown -= HandleOnFinishCountDown_NextDocument;
        ShowCurrentDocument();
    }

    void GetDocuments()
    {
        currentDocuments = new List<Document>();
        for (int i = 0; i < Document.documents.Count; i++)
        {
            var doc = Document.documents[i];
            if(doc.IsPresentInMode(this.mode))
            {
                // Keeps the order of Document.documents, filtered by this mode and the manager's
                // current chapter.
                if(doc.chapter == ModeManager.Instance.currentChapter)
                    currentDocuments.Add(doc);
            }
        }
        if(currentDocuments.Count == 0)
        {
            Debug.Log("no document");
        }
    }

    public void CorrectAnswer()
    {
        correctAnswers++;
        // Kept between 0 and the document count: with 3 documents, a fourth correct answer stays
        // at 3, and a wrong answer at 0 stays at 0.
        correctAnswers = Mathf.Clamp(correctAnswers, 0, currentDocuments.Count);
        // TrueFalse leaves the grid color alone during play; its results screen colors the grid
        // instead.
        if (mode != Mode.TrueFalse)
            UpdateUI();
    }

    public void UpdateUI()
    {
        // Paints the current document's grid part green while fullCorrect holds, red once it is
        // lost, and bounces it.
        var color = CurrentDocument.fullCorrect ? Color.green : Color.red;
        MainCanvas.Instance.displayGrid.gridParts[documentIndex].image.color = color;
        Tween.Bounce(MainCanvas.Instance.displayGrid.gridParts[documentIndex].transform);
    }

    public void WrongAnswer()
    {
        correctAnswers--;
        correctAnswers = Mathf.Clamp(correctAnswers, 0, currentDocuments.Count);
        if (mode != Mode.TrueFalse)
            UpdateUI();
    }

    public virtual void DisplayFeedback(string str)
    {

    }
    public virtual void FoundElement()
    {

    }

    public virtual int DocumentCount
    {
        get
        {
            return currentDocuments.Count;
        }
    }
}
