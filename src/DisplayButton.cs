/*
 * Clickable panel that bounces, plays the select sound, then fades in one optional target and
 * fades out another, so one click can swap two panels.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DisplayButton : Displayable, IPointerClickHandler
{
    public Displayable showTarget;
    public Displayable hideTarget;

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        Trigger();
    }
    public void Trigger()
    {
        Tween.Bounce(GetTransform);
        SoundManager.Instance.PlaySound(SoundManager.Sound.Select);

        if(showTarget != null)
        {
            showTarget.FadeIn();
        }
        if(hideTarget != null)
        {
            hideTarget.FadeOut();
        }
    }
}
