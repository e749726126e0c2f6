/*
 * Main play panel singleton that also holds the category definition popup and the progress grid.
 * Hiding the definition restarts the timer that the category mode stopped, and hiding the canvas
 * stops the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainCanvas : Displayable
{
    public static MainCanvas Instance;

    public Displayable definition_Displayable;
    public Text definition_Title;
    public Text definition_Description;

    public DisplayGrid displayGrid;

    void Awake()
    {
        Instance = this;
    }
    public void Display()
    {

    }
    public void DisplayDefinition()
    {
        definition_Displayable.FadeIn();
    }
    public void HideDefinition()
    {
        definition_Displayable.FadeOut();
        Timer.Instance.StartTimer();
    }

    public override void Hide()
    {
        base.Hide();

        Timer.Instance.StopTimer();
    }
}
