using UnityEngine;

/// <summary>
/// Colours as the "RRGGBBAA" hex that the {C ...} tags of formatted text carry.
/// </summary>
public static class HexUtil
{
    public static string ColorToHex(Color c)
    {
        return B(c.r) + B(c.g) + B(c.b) + B(c.a);
    }

    /// <summary>
    /// Reads "RRGGBB" or "RRGGBBAA"; false when the text is not hex of that length.
    /// </summary>
    public static bool HexToColor(string hex, out Color c)
    {
        c = Color.white;
        if (hex == null || (hex.Length != 6 && hex.Length != 8)) return false;
        float[] v = { 1, 1, 1, 1 };
        for (int i = 0; i < hex.Length / 2; i++)
        {
            int n;
            if (!int.TryParse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber, null, out n)) return false;
            v[i] = n / 255f;
        }
        c = new Color(v[0], v[1], v[2], v[3]);
        return true;
    }

    static string B(float f)
    {
        return ((int)Mathf.Round(Mathf.Clamp01(f) * 255f)).ToString("X2");
    }
}
