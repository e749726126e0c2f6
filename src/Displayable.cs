using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base for everything that fades in and out through the CanvasGroup on its object.
/// </summary>
public class Displayable : MonoBehaviour
{
    public bool visible;
    public float fade_duration = 0.3f;

    CanvasGroup canvasGroup;
    Transform _transform;

    /// <summary>
    /// Looked up once, on first use.
    /// </summary>
    public CanvasGroup CanvasGroup
    {
        get
        {
            if (canvasGroup == null)
            {
                canvasGroup = GetComponent<CanvasGroup>();
            }
            return canvasGroup;
        }
    }

    public Transform GetTransform
    {
        get
        {
            if (_transform == null)
            {
                _transform = transform;
            }
            return _transform;
        }
    }

    public void FadeIn()
    {
        // A Hide still pending from an earlier FadeOut would hide it again.
        CancelInvoke("Hide");
        visible = true;
        CanvasGroup.blocksRaycasts = true;
        CanvasGroup.DOFade(1f, fade_duration);
    }

    /// <summary>
    /// Hide runs once the fade is over, so an override of Hide runs after every FadeOut.
    /// </summary>
    public void FadeOut()
    {
        visible = false;
        CanvasGroup.blocksRaycasts = false;
        CanvasGroup.DOFade(0f, fade_duration);
        Invoke("Hide", fade_duration);
    }

    public virtual void Hide()
    {
        visible = false;
        CanvasGroup.alpha = 0f;
        CanvasGroup.blocksRaycasts = false;
    }
}
