using UnityEngine;

public static class HSVColor {
    
    /// <summary>
    /// Converts an HSV color to a Unity RGB color.
    /// </summary>
    /// <param name="h">Hue, between 0 (inclusive) and 360 (exclusive).</param>
    /// <param name="s">Saturation, between 0 and 1.</param>
    /// <param name="v">Value, between 0 and 1.</param>
    /// <param name="a">Alpha, between 0 and 1, defaulting to 1.</param>
    public static Color ColorFromHSV(float h, float s, float v, float a = 1.0f) {
        // Zero saturation is grey, so hue is ignored.
        if (s == 0)
            return new Color(v, v, v, a);
 
        float f     = h / 60;
        // For h in [0, 360), sector 0 to 5 picks the 60-degree span and fMod is the position
        // within it.
        int sector  = (int)f;
        float fMod  = f - sector;
 
        float p     = v * (1 - s);
        float q     = v * (1 - s * fMod);
        float t     = v * (1 - s * (1 - fMod));
 
        Color result = new Color(0f, 0f, 0f, a);
        // Example: h = 90, s = 1, v = 1 gives sector 1, fMod 0.5, p = 0 and q = 0.5, so the colour
        // is (0.5, 1, 0).
        switch (sector) {
            case 0  : result.r = v; result.g = t; result.b = p; break;
            case 1  : result.r = q; result.g = v; result.b = p; break;
            case 2  : result.r = p; result.g = v; result.b = t; break;
            case 3  : result.r = p; result.g = q; result.b = v; break;
            case 4  : result.r = t; result.g = p; result.b = v; break;
            default : result.r = v; result.g = p; result.b = q; break;
        }
        return result;
    }
    
    /// <summary>
    /// Converts a Unity RGB color to an HSV color.
    /// </summary>
    /// <param name="color">The RGB color to convert.</param>
    /// <param name="h">Hue, between 0 (inclusive) and 360 (exclusive).</param>
    /// <param name="s">Saturation, between 0 and 1.</param>
    /// <param name="v">Value, between 0 and 1.</param>
    public static void ColorToHSV(Color color, out float h, out float s, out float v) {
        float col_min   = Mathf.Min(Mathf.Min(color.r, color.g), color.b);
        float col_max   = Mathf.Max(Mathf.Max(color.r, color.g), color.b);
        float delta     = col_max - col_min;

        v = col_max;
        // Black and greys return h = -1 because they have no defined hue.
        if (!Mathf.Approximately(col_max, 0.0f)) {
            s = delta / col_max;
        } else {
            s = 0.0f;
            h = -1;
            return;
        }
        
        if (Mathf.Approximately(col_min, col_max)) {
            v = col_max;
            s = 0;
            h = -1;
            return;
        }
        // Exact equality works here because col_max is always one of the three channels.
        if (color.r == col_max) {
            h = (color.g - color.b) / delta;
        } else if (color.g == col_max) {
            h = 2f + (color.b - color.r) / delta;
        } else {
            h = 4f + (color.r - color.g) / delta;
        }
        
        // Example: (1, 0, 0.5) gives -0.5 * 60 = -30, which wraps to 330.
        h = h * 60;
        if (h < 0) {
            h += 360;
        }
    }
}
