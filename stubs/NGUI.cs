// Stand-in for NGUI, the UI library the game's screens are built with: not NGUI, a plain replacement
// holding only the widgets, tweens and helpers that the scripts use. Nothing is drawn; widgets keep
// their size, alpha and picture so that the host can show them.
using System;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    protected int widgetWidth = 100, widgetHeight = 100;
    AspectRatioSource aspectSource;
    float aspectRatio = 1f;
    public int depth;
    public float alpha = 1f;

    // Setting it records the current width:height ratio, which the side it names then keeps.
    public AspectRatioSource keepAspectRatio
    {
        get { return aspectSource; }
        set { aspectSource = value; aspectRatio = (float)widgetWidth / widgetHeight; }
    }
    public int width
    {
        get { return widgetWidth; }
        set { widgetWidth = value; if (aspectSource == AspectRatioSource.BasedOnWidth) widgetHeight = (int)Math.Round(value / aspectRatio); }
    }
    public int height
    {
        get { return widgetHeight; }
        set { widgetHeight = value; if (aspectSource == AspectRatioSource.BasedOnHeight) widgetWidth = (int)Math.Round(value * aspectRatio); }
    }

    protected void SizeTo(Texture texture)
    {
        if (texture == null) return;
        widgetWidth = texture.width;
        widgetHeight = texture.height;
    }
}

public class UITexture : UIWidget
{
    float fill = 1f;
    public Texture mainTexture;
    public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    public void MakePixelPerfect() { SizeTo(mainTexture); }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
    public void MakePixelPerfect() { if (sprite2D != null) SizeTo(sprite2D.texture); }
}

public class UILabel : UIWidget
{
    public string text;
}

/// <summary>
/// Empty here: these don't animate frames, drag or react to clicks, which NGUI's
/// UI2DSpriteAnimation, UIDragObject and UIButton do.
/// </summary>
public class UI2DSpriteAnimation : MonoBehaviour { }
public class UIDragObject : MonoBehaviour { }
public class UIButton : MonoBehaviour { }

/// <summary>
/// Each frame moves its value from 'from' towards 'to' (or back) over duration, then switches itself off.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    protected float factor;
    protected int direction = 1;

    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }
    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0f : 1f;
        Sample(factor);
    }

    /// <summary>
    /// No delay, loop or ping-pong style and no onFinished callbacks here, all of which NGUI's
    /// UITweener has; each tween plays once.
    /// </summary>
    void Update()
    {
        factor = duration > 0 ? Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f) : (direction > 0 ? 1f : 0f);
        Sample(factor);
        if (factor == (direction > 0 ? 1f : 0f)) enabled = false;
    }

    protected abstract void Sample(float at);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public bool worldSpace;

    protected override void Sample(float at)
    {
        if (worldSpace) transform.position = Vector3.Lerp(from, to, at);
        else transform.localPosition = Vector3.Lerp(from, to, at);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        tween.worldSpace = worldSpace;
        tween.from = worldSpace ? go.transform.position : go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.factor = 0f;
        tween.PlayForward();
        return tween;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float at) { transform.localEulerAngles = Vector3.Lerp(from, to, at); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void Sample(float at) { GetComponent<UIWidget>().alpha = from + (to - from) * at; }
}

public static class NGUITools
{
    /// <summary>
    /// Only re-parents the copy; NGUI's AddChild also resets its local position, rotation and scale
    /// and gives it the parent's layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child = UnityEngine.Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        return child;
    }

    public static void Broadcast(string funcName)
    {
        foreach (GameObject target in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
            target.SendMessage(funcName, null, SendMessageOptions.DontRequireReceiver);
    }
}
