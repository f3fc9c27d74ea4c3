/*
 * Sets one alpha and a uniform scale across every sprite, line and UI graphic under this object.
 * The renderer lists are read from active children on each access, or only once when
 * cacheRenderers is set. SpriteLoadAnimation drives both values.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteGfx : MonoBehaviour
{
    /// <summary>
    /// When false, each property read searches the children again, so renderers added later are
    /// picked up; when true, the first result is kept.
    /// </summary>
    public bool cacheRenderers = false;
    private SpriteRenderer[] _spriteRenderers;
    public SpriteRenderer[] spriteRenderers {
        get {
            if (!cacheRenderers || _spriteRenderers == null) {
                _spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
            }
            return _spriteRenderers;
        }
    }

    private LineRenderer[] _lineRenderers;
    public LineRenderer[] lineRenderers {
        get {
            if (!cacheRenderers || _lineRenderers == null) {
                _lineRenderers = GetComponentsInChildren<LineRenderer>();
            }
            return _lineRenderers;
        }
    }

    private Graphic[] _graphics;
    public Graphic[] graphics {
        get {
            if (!cacheRenderers || _graphics == null) {
                _graphics = GetComponentsInChildren<Graphic>();
            }
            return _graphics;
        }
    }

    private float _alpha = 1;
    public float alpha {
        get {
            return _alpha;
        }
        set {
            _alpha = value;

            // Only the alpha channel is replaced; each renderer keeps its RGB.
            foreach (var spriteRenderer in spriteRenderers) {
                var color = spriteRenderer.color;
                color.a = _alpha;
                spriteRenderer.color = color;
            }

            // Every alpha key gets the same value, so any fade along the line is flattened. The
            // keys are edited in a local array, applied with SetKeys, and the gradient is then
            // assigned back to the renderer.
            foreach (var lineRenderer in lineRenderers) {
                var gradient = lineRenderer.colorGradient;
                var alphaKeys = gradient.alphaKeys;
                for (int i = 0; i < alphaKeys.Length; i++) {
                    alphaKeys[i].alpha = _alpha;
                }
                gradient.SetKeys(gradient.colorKeys, alphaKeys);
                lineRenderer.colorGradient = gradient;
            }

            foreach (var graphic in graphics) {
                var color = graphic.color;
                color.a = _alpha;
                graphic.color = color;
            }
        }
    }

    private float _scale = 1;
    public float scale {
        get {
            return _scale;
        }
        // Sets all three axes to the same value, so 0 collapses the object and 1 restores unit
        // scale.
        set {
            _scale = value;

            transform.localScale = Vector3.one * _scale;
        }
    }
}
