using System.Windows.Media;

namespace UWP_Refactor
{
    /// <summary>
    /// Utility.GetSolidColorBrush as a string extension, for the keyboard layouts that call it on
    /// a colour string. It lives apart from Utility so that the simple-name calls through
    /// "using static UWP_Refactor.Utility" stay as they are.
    /// </summary>
    static class ColorStringExtensions
    {
        public static SolidColorBrush GetSolidColorBrush(this string hex)
        {
            return Utility.GetSolidColorBrush(hex);
        }
    }
}
