/*
 * Converts an RGB Color to hue, saturation and brightness and back; the constructor measures the
 * largest channel and the spread to the smallest, and ToColor rebuilds channels from the hue
 * sector.
 */
using UnityEngine;

/// <summary>
/// A colour as hue, saturation and brightness, each from 0 to 1, with the alpha it came with.
/// </summary>
public struct HSBColor
{
    public float h;
    public float s;
    public float b;
    public float a;

    public HSBColor(Color color)
    {
        float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
        float delta = max - Mathf.Min(color.r, Mathf.Min(color.g, color.b));

        h = 0;
        if (delta > 0)
        {
            // Hue is counted from whichever channel is largest, checking red first on ties; pure
            // green (0,1,0) gives h = 2, then 2/6 = 1/3.
            if (max == color.r)
            {
                h = (color.g - color.b) / delta;
            }
            else if (max == color.g)
            {
                h = 2 + (color.b - color.r) / delta;
            }
            else
            {
                h = 4 + (color.r - color.g) / delta;
            }
            // Only the red case goes negative: (1,0,0.5) gives -0.5, wrapped to 5.5/6.
            h = (h < 0 ? h + 6 : h) / 6;
        }
        // Black has max 0, so saturation is set to 0 rather than dividing by zero.
        s = max > 0 ? delta / max : 0;
        b = max;
        a = color.a;
    }

    public static HSBColor FromColor(Color color)
    {
        return new HSBColor(color);
    }

    public Color ToColor()
    {
        // Six sectors of the hue circle; a hue of 1 is red again, like 0.
        float sector = (h - Mathf.FloorToInt(h)) * 6;
        int i = Mathf.FloorToInt(sector);
        float f = sector - i;
        // p is the lowest channel, q falls and t rises across the sector as f goes from 0 to 1.
        float p = b * (1 - s);
        float q = b * (1 - s * f);
        float t = b * (1 - s * (1 - f));

        switch (i)
        {
            case 0: return new Color(b, t, p, a);
            case 1: return new Color(q, b, p, a);
            case 2: return new Color(p, b, t, a);
            case 3: return new Color(p, q, b, a);
            case 4: return new Color(t, p, b, a);
            default: return new Color(b, p, q, a);
        }
    }
}
