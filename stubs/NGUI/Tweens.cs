// Stand-in for NGUI's tweens, advanced by the frame loop; NGUI itself is not rebuilt.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1;
    float factor, waited;

    public void ResetToBeginning()
    {
        factor = waited = 0;
        Sample(0);
    }

    public void PlayForward() { enabled = true; }

    void Update()
    {
        if (waited < delay)
        {
            waited += Time.deltaTime;
            return;
        }
        // This stub plays only once and linearly; NGUI's UITweener also applies an animation curve
        // and loop or ping-pong styles.
        factor = duration > 0 ? System.Math.Min(1, factor + Time.deltaTime / duration) : 1;
        Sample(factor);
        if (factor >= 1) enabled = false;
    }

    protected abstract void Sample(float factor);
}

/// <summary>Works on the UIPanel of its object, else on its widget.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;

    float value
    {
        get { UIPanel panel = GetComponent<UIPanel>(); return panel != null ? panel.alpha : GetComponent<UIWidget>().alpha; }
        set { UIPanel panel = GetComponent<UIPanel>(); if (panel != null) panel.alpha = value; else GetComponent<UIWidget>().alpha = value; }
    }

    protected override void Sample(float factor) { value = from + (to - from) * factor; }

    /// <summary>Tweens from the current alpha to alpha.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        tween.from = tween.value;
        tween.to = alpha;
        tween.duration = duration;
        tween.delay = delay;
        tween.ResetToBeginning();
        tween.PlayForward();
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}
