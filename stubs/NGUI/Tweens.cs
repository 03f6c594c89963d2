// Stand-in for NGUI's tweeners: UITweener and TweenAlpha, TweenColor, TweenPosition, TweenScale,
// TweenRotation. An enabled tweener moves its value from `from` to `to` (or back) over
// `duration` after its `delay`, then disables itself.
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay = 0f;
    public float duration = 1f;
    float factor;
    bool delayStarted;
    float startTime;
    Direction direction = Direction.Forward;

    public float tweenFactor { get { return factor; } }

    /// <summary>
    /// Plays once and linearly: NGUI's tweener also loops or ping-pongs by its style, shapes the
    /// factor with a curve and fires onFinished, and this stub has none of these.
    /// </summary>
    void Update()
    {
        if (!delayStarted) { delayStarted = true; startTime = Time.time + delay; }
        if (Time.time < startTime - 1e-6f) return;
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor = Mathf.Clamp01(factor + (direction == Direction.Forward ? step : -step));
        Sample(factor);
        if ((direction == Direction.Forward && factor >= 1f) || (direction == Direction.Reverse && factor <= 0f))
            enabled = false;
    }

    public void PlayForward() { Play(Direction.Forward); }
    public void PlayReverse() { Play(Direction.Reverse); }
    void Play(Direction dir)
    {
        direction = dir;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        delayStarted = false;
        factor = direction == Direction.Reverse ? 1f : 0f;
        Sample(factor);
    }

    protected abstract void Sample(float t);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    protected override void Sample(float t)
    {
        float value = Mathf.Lerp(from, to, t);
        var widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = value;
        var panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = value;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    protected override void Sample(float t)
    {
        var widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = Color.Lerp(from, to, t);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    protected override void Sample(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void Sample(float t) { transform.localEulerAngles = Vector3.Lerp(from, to, t); }
}
