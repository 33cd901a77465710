using System.Collections;
using UnityEngine;

/// <summary>
/// Slides a GUI window: MoveTo moves it from where it is to (x, y), MoveFrom moves it from
/// (x, y) back to where it is. Both wait `delay` seconds, then take `time` seconds along the
/// easing curve, running as a coroutine on the window.
/// </summary>
public static class UIController
{
    public enum EasingType { easeOutCubic, easeInOutCirc }

    public static void MoveTo(BitControl window, float time, float delay, float x, float y, EasingType easing)
    {
        if (window != null)
            window.StartCoroutine(Move(window, window.Location.X, window.Location.Y, x, y, time, delay, easing));
    }

    public static void MoveFrom(BitControl window, float time, float delay, float x, float y, EasingType easing)
    {
        if (window == null)
            return;
        float toX = window.Location.X, toY = window.Location.Y;
        window.ForceSetPosition(x, y);
        window.StartCoroutine(Move(window, x, y, toX, toY, time, delay, easing));
    }

    static IEnumerator Move(BitControl window, float fromX, float fromY, float toX, float toY, float time, float delay, EasingType easing)
    {
        if (delay > 0f)
            yield return new WaitForSeconds(delay);
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            float k = Ease(easing, t / time);
            window.ForceSetPosition(fromX + (toX - fromX) * k, fromY + (toY - fromY) * k);
            yield return null;
        }
        window.ForceSetPosition(toX, toY);
    }

    static float Ease(EasingType easing, float t)
    {
        if (easing == EasingType.easeInOutCirc)
        {
            return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f
                : (Mathf.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f) / 2f;
        }
        t -= 1f;
        return t * t * t + 1f;
    }
}
