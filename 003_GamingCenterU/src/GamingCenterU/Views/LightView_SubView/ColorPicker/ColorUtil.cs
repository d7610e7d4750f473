/*
 * Colour maths for the picker: converts hue, saturation and value to 8-bit red, green and blue.
 */
using System;

namespace GamingCenterU.Views.LightView_SubView.ColorPicker
{
    static class ColorUtil
    {
        /// <summary>
        /// HSV to RGB: h in degrees [0, 360), s and v in [0, 1].
        /// </summary>
        public static void HsvToRgb(double h, double s, double v, out byte r, out byte g, out byte b)
        {
            // Folds any hue into [0, 360) and turns it into a sector in [0, 6). For example, −30
            // becomes 330 and then 5.5.
            h = ((h % 360) + 360) % 360 / 60;
            double c = v * s;
            // With h = 5.5, h % 2 − 1 is 0.5, so x is half of the chroma c.
            double x = c * (1 - Math.Abs(h % 2 - 1));
            double m = v - c;
            double r1 = 0, g1 = 0, b1 = 0;
            switch ((int)h)
            {
                case 0: r1 = c; g1 = x; break;
                case 1: r1 = x; g1 = c; break;
                case 2: g1 = c; b1 = x; break;
                case 3: g1 = x; b1 = c; break;
                case 4: r1 = x; b1 = c; break;
                default: r1 = c; b1 = x; break;
            }
            // Tracing h = 330, s = 1, v = 1 gives c = 1, x = 0.5 and m = 0. The result is r = 255,
            // g = 0 and b = 128, because Math.Round rounds 127.5 to the even 128.
            r = (byte)Math.Round((r1 + m) * 255);
            g = (byte)Math.Round((g1 + m) * 255);
            b = (byte)Math.Round((b1 + m) * 255);
        }
    }
}
