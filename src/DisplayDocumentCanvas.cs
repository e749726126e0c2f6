/*
 * Fade-able singleton panel that remembers the document it was asked to show and fades in.
 */
using UnityEngine;

public class DisplayDocumentCanvas : Displayable
{
    public static DisplayDocumentCanvas Instance;
    public Document displayedDocument;


    void Awake()
    {
        Instance = this;
    }
    public void Display(Document document)
    {
        displayedDocument = document;
        FadeIn();
    }
}
