/*
 * Shows its own title and description on the intro screen. Once that intro hides, it detaches its
 * handler and fades in chapter selection.
 */
using UnityEngine;

public class StartScreen : Displayable
{
    public static StartScreen Instance;
    private void Awake()
    {
        Instance = this;
    }

    public string title;
    public string description;

    public Displayable chapterSelection;

    public void DisplayIntro()
    {
        IntroScreen.Instance.Display(title, description);

        IntroScreen.Instance.onHide += HandleOnHide;
    }

    void HandleOnHide()
    {
        IntroScreen.Instance.onHide -= HandleOnHide;
        chapterSelection.FadeIn();
    }
}
