/*
 * Menu entry for one document. It shows the document's name and, when clicked, fades out the
 * document canvas. Once that fade has had time to finish, it starts the FirstEvidence mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DisplayDocument_Menu : Displayable, IPointerClickHandler
{
    public Document displayedDocument;
    public Text uiText;
    public Image image;

    public void Display(Document document)
    {
        displayedDocument = document;
        uiText.text = document.name;

        FadeIn();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Tween.Bounce(this.GetTransform);

        DisplayDocumentCanvas.Instance.FadeOut();
        // The delay equals the canvas fade duration; the clicked document itself is not passed to
        // the mode.
        Invoke("OnPointerClickDelay", DisplayDocumentCanvas.Instance.fade_duration);
    }
    void OnPointerClickDelay()
    {
        ModeManager.Instance.StartMode(Mode.FirstEvidence);
    }
}
