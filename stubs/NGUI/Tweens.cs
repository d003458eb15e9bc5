// Stand-ins for NGUI's tweens: each plays once from "from" to "to" over duration seconds while
// enabled, then disables itself. TweenAlpha fades the widget of its object, or, where the object
// has none, the widgets of its children.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    private float factor;

    public void ResetToBeginning()
    {
        factor = 0f;
        Apply(0f);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    private void Update()
    {
        factor = duration > 0f ? factor + Time.deltaTime / duration : 1f;
        if (factor >= 1f)
        {
            factor = 1f;
            enabled = false;
        }
        Apply(factor);
    }

    protected abstract void Apply(float t);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Apply(float t)
    {
        float value = from + (to - from) * t;
        UIWidget own = GetComponent<UIWidget>();
        if (own != null)
        {
            own.alpha = value;
            return;
        }
        foreach (Transform child in transform)
        {
            UIWidget w = child.gameObject.GetComponent<UIWidget>();
            if (w != null)
            {
                w.alpha = value;
            }
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    protected override void Apply(float t)
    {
        transform.localPosition = from + (to - from) * t;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float t)
    {
        transform.localScale = from + (to - from) * t;
    }
}
