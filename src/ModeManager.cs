/*
 * Keeps one reachable ModeManager that holds the mode behaviours and the title and description for
 * each chapter. Choosing a chapter shows its intro, and mode selection fades in once that intro
 * hides. Starting a mode first deactivates every mode's canvas group.
 */
using UnityEngine;

public class ModeManager : MonoBehaviour
{
    public static ModeManager Instance;

    public ModeBehavior[] modeBehaviors;
    public ModeBehavior CurrentMode;

    public string[] titles;
    public string[] descriptions;

    public int currentChapter;
    private void Awake()
    {
        Instance = this;
    }

    public void SetChapter(int i)
    {
        currentChapter = i;

        IntroScreen.Instance.Display(titles[i], descriptions[i]);

        IntroScreen.Instance.onHide += HandleOnHideIntro;
    }

    public ModeBehavior GetMode(Mode mode)
    {
        // Casts the enum to its integer value, so modeBehaviors must be ordered to match Mode's
        // declaration order.
        return modeBehaviors[(int)mode];
    }

    public void StartMode(Mode mode)
    {
        foreach (ModeBehavior m in modeBehaviors)
        {
            m.mainCanvas_Group.SetActive(false);
        }

        Debug.Log("starting mode");
        CurrentMode = GetMode(mode);
        GetMode(CurrentMode.mode).StartMode();
    }

    void HandleOnHideIntro()
    {
        // The handler removes itself first, so each SetChapter subscription fires the fade-in
        // once.
        IntroScreen.Instance.onHide -= HandleOnHideIntro;
        ModeSelection.Instance.FadeIn();
    }
}
