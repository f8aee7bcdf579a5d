/*
 * Turns a hex colour string into a Unity Color, one byte per channel.
 */
namespace net.dorrino.stacksmash
{
    using System.Globalization;
    using UnityEngine;

    public static class ColorExtensions
    {
        /// <summary>
        /// Reads "#RRGGBB" or "#RRGGBBAA" (the '#' may be left out).
        /// </summary>
        public static Color ToColor(this string hex)
        {
            hex = hex.TrimStart('#');
            // Each channel reads two hex digits. A channel with no digits gives 1, so "#FF0000" is
            // opaque red, and "#80" gives about 0.5 red with full green, blue and alpha.
            float Channel(int index) => index * 2 < hex.Length
                ? int.Parse(hex.Substring(index * 2, 2), NumberStyles.HexNumber) / 255f
                : 1f;
            return new Color(Channel(0), Channel(1), Channel(2), Channel(3));
        }
    }
}
