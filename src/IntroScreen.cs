/*
 * Fade-able intro panel with a title and description. Whenever it is hidden, any handlers
 * registered on onHide are called after the base hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroScreen : Displayable
{
    public delegate void OnHide();
    public static IntroScreen Instance;

    public Text uiText_Title;
    public Text uiText_Description;

    public OnHide onHide;

    void Awake()
    {
        Instance = this;
    }

    public void Display(string title, string description)
    {
        FadeIn();
        uiText_Title.text = title;
        uiText_Description.text = description;
    }

    public override void Hide()
    {
        base.Hide();
        if(onHide != null)
        {
            onHide();
        }
    }
}
