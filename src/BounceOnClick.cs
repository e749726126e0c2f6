/*
 * Answers a UI pointer click on this object with a bounce tween on its own cached transform and
 * the select sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BounceOnClick : MonoBehaviour, IPointerClickHandler
{
    Transform _transform;

    void Start()
    {
        _transform = transform;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Tween.Bounce(_transform);

        SoundManager.Instance.PlaySound(SoundManager.Sound.Select);
    }
}
