/*
 * Scales a transform up to amount with an OutBounce ease, then back to 1 linearly after the same
 * duration. The defaults give 1.05 over 0.2 s each way.
 */
using UnityEngine;
using DG.Tweening;

public class Tween : MonoBehaviour
{
    public static float defaultDuration = 0.2f;
    public static float defaultAmount = 1.05f;

    public static void Bounce(Transform t, float amount)
    {
        Bounce(t, amount, defaultDuration);
    }
    public static void Bounce(Transform t)
    {
        Bounce(t, defaultAmount);
    }
    public static void Bounce(Transform t, float amount, float duration)
    {
        t.DOScale(amount, duration).SetEase(Ease.OutBounce);
        t.DOScale(1f, duration).SetEase(Ease.Linear).SetDelay(duration);
    }
}
