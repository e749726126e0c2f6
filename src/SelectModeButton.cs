/*
 * Clickable mode tile. A click fades out mode selection, sends this tile's title, description and
 * mode to the title display, bounces the tile and plays the select sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectModeButton : Displayable, IPointerClickHandler
{
    public Mode mode;
    public string title;
    public string description;

    public void OnPointerClick(PointerEventData eventData)
    {
        ModeSelection.Instance.FadeOut();
        DIsplayTitle.Instance.Display(title, description);
        DIsplayTitle.Instance.targetMode = mode;

        Tween.Bounce(GetTransform);
        SoundManager.Instance.PlaySound(SoundManager.Sound.Select);
    }
}
