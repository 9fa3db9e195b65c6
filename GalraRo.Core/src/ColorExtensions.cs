/*
 * Formats a color's red, green and blue channels and ignores alpha; (255,10,200) gives #FF0AC8 or
 * RGB(255,10,200).
 */
using System.Drawing;

namespace GalraRo.Core
{
    public static class ColorExtensions
    {
        public static string ToHex(this Color c) =>
            $"#{c.R:X2}{c.G:X2}{c.B:X2}";

        public static string ToRGB(this Color c) =>
            $"RGB({c.R},{c.G},{c.B})";
    }
}
