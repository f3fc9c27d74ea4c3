/*
 * Fades, grows and slides a set of SpriteGfx in together. Awake puts them at the start values:
 * alpha 0, scale 0 and positionFrom. Load starts a timer, and each Update evaluates the three
 * curves at the timer's progress and lerps toward alpha 1, scale 1 and local position zero. When
 * the timer tests false, the end values are set exactly and the component disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteLoadAnimation : MonoBehaviour
{
    [Header("References")]
    public SpriteGfx[] gfxs;

    [Header("Animation")]
    public Timer? timer;
    [Header("Alpha")]
    public AnimationCurve alphaCurve;
    [Header("Scale")]
    public AnimationCurve scaleCurve;
    [Header("Position")]
    public AnimationCurve positionCurve;

    // alpha
    public float alphaFrom {
        get {
            return 0f;
        }
    }

    public float alphaTo {
        get {
            return 1f;
        }
    }

    public float alpha {
        set {
            foreach (var gfx in gfxs) {
                gfx.alpha = value;
            }
        }
    }

    // scale
    public float scaleFrom {
        get {
            return 0f;
        }
    }

    public float scaleTo {
        get {
            return 1f;
        }
    }

    public float scale {
        set {
            foreach (var gfx in gfxs) {
                gfx.scale = value;
            }
        }
    }

    // position
    public Vector3 positionFrom;

    public Vector3 positionTo {
        get {
            return Vector3.zero;
        }
    }

    public Vector3 position {
        set {
            foreach (var gfx in gfxs) {
                gfx.transform.localPosition = value;
            }
        }
    }

    /// <summary>
    /// Sets the start state so that nothing shows before Load and any timer is cleared.
    /// </summary>
    protected void Awake()
    {
        timer = null;
        alpha = alphaFrom;
        scale = scaleFrom;
        position = positionFrom;
    }

    [ContextMenu("Load")]
    void LoadFromEditor()
    {
        Load(2f);
    }

    /// <summary>
    /// Calling Load again replaces the timer, so the animation restarts from the curves' start.
    /// </summary>
    public void Load(float duration)
    {
        timer = new Timer(duration);
    }

    protected void Update()
    {
        if (timer.HasValue) {
            alpha = Mathf.Lerp(alphaFrom, alphaTo, alphaCurve.Evaluate(timer.Value.progress));
            scale = Mathf.Lerp(scaleFrom, scaleTo, scaleCurve.Evaluate(timer.Value.progress));
            position = Vector3.Lerp(positionFrom, positionTo, positionCurve.Evaluate(timer.Value.progress));

            // Disabling the component stops Update from running until something enables it again.
            if (!timer.Value) {
                timer = null;
                alpha = alphaTo;
                scale = scaleTo;
                position = positionTo;
                enabled = false;
            }
        }
    }
}
