using System.Windows;

namespace App.Dashboard
{
    /// <summary>
    /// Where the tray windows slide in: from just past the right edge of the work area to its right edge,
    /// resting on the taskbar. NotificationService hands on to these.
    /// </summary>
    public static partial class PurchaseLauncher
    {
        /// <summary>
        /// Left at the start of the slide: the window just off the screen.
        /// </summary>
        public static double GetSlideInStartLeft(double width)
        {
            return SystemParameters.WorkArea.Right;
        }

        /// <summary>
        /// Left at the end of the slide: the window against the right edge.
        /// </summary>
        public static double GetSlideInEndLeft(double width)
        {
            return SystemParameters.WorkArea.Right - width;
        }

        /// <summary>
        /// Top: the window's bottom on the work area's bottom.
        /// </summary>
        public static double GetSlideInTop(double height)
        {
            return SystemParameters.WorkArea.Bottom - height;
        }
    }
}
