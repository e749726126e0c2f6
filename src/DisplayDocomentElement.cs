/*
 * Clickable hit area for one element of the shown document, judged against the active mode's
 * current category. A correct first click reports both the answer and the find to the mode. A
 * repeat click only gives feedback. A wrong click costs a point and marks the document as not
 * fully correct. Each judged click shows the area for two seconds before it fades out again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DisplayDocomentElement : Displayable, IPointerClickHandler
{
    public Color targetColor = Color.green;
    public float lerpSpeed = 1f;

    public Image image;

    bool lerp;

    public DocumentElement displayedDocumentElement;

    public bool picked;

    /// <summary>
    /// Rebinding clears the picked flag and hides the area until its next click.
    /// </summary>
    public void Display(DocumentElement documentElement)
    {
        displayedDocumentElement = documentElement;
        picked = false;

        CanvasGroup.alpha = 0f;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored while the mode is locked between documents.
        if (ModeManager.Instance.CurrentMode.locked)
            return;

        Tween.Bounce(GetTransform);

        if(displayedDocumentElement == null)
        {
            Debug.LogError("no displayed element : " + this.name);
            return;
        }

        // MultipleEvidences uses the second category column; every other mode uses the first.
        var catName = displayedDocumentElement.categoryName_Mode2;
        if(ModeManager.Instance.CurrentMode.mode == Mode.MultipleEvidences)
        {
            catName = displayedDocumentElement.categoryName_Mode3;
        }

        if(catName == ModeManager.Instance.CurrentMode.currentCategory.name)
        {
            if (picked)
            {
                ModeManager.Instance.CurrentMode.DisplayFeedback("Vous avez déjà trouvé cet élément");
                SoundManager.Instance.PlaySound(SoundManager.Sound.Bad_Feedback);

            }
            else
            {
                ModeManager.Instance.CurrentMode.DisplayFeedback("Bravo !");
                SoundManager.Instance.PlaySound(SoundManager.Sound.Good_Feedback);
                // CorrectAnswer runs before FoundElement, which may advance to the next category;
                // picked is set afterwards so this element cannot score twice.
                ModeManager.Instance.CurrentMode.CorrectAnswer();
                ModeManager.Instance.CurrentMode.FoundElement();
                picked = true;
            }
        }
        else
        {
            ScoreManager.Instance.RemoveScore(1);
            ModeManager.Instance.CurrentMode.DisplayFeedback("Mauvaise réponse... -1 pt");
            SoundManager.Instance.PlaySound(SoundManager.Sound.Bad_Feedback);

            // One wrong click is enough to keep this document out of the fully correct count on
            // the results screen.
            ModeManager.Instance.CurrentMode.CurrentDocument.fullCorrect = false;
            ModeManager.Instance.CurrentMode.UpdateUI();
            ModeManager.Instance.CurrentMode.WrongAnswer();
        }

        CanvasGroup.alpha = 1f;
        // Cancelling first restarts the two-second window, so repeated clicks keep the area
        // visible until two seconds after the last one.
        CancelInvoke("OnPointerClickDelay");
        Invoke("OnPointerClickDelay", 2f);
    }

    void OnPointerClickDelay()
    {
        CanvasGroup.DOFade(0f, 0.2f);
    }
}
