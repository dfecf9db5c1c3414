using System;
using System.Drawing;

/// <summary>
/// The one DPI scaler: sizes laid out for 96 DPI, scaled to the screen's DPI. Every name the callers
/// use (Scale, ScaleToInt, ScaleToFloat) hands on to Factor.
/// </summary>
public static class DpiHelper
{
    private static double factor;

    /// <summary>
    /// The screen's DPI over 96; 1 when it cannot be read.
    /// </summary>
    public static double Factor
    {
        get
        {
            if (factor == 0)
            {
                try
                {
                    using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        factor = graphics.DpiX / 96d;
                    }
                }
                catch (Exception ex)
                {
                    AppContext.Log.Write("DpiHelper|Factor|", ex);
                    factor = 1d;
                }
            }
            return factor;
        }
    }

    public static double Scale(double value)
    {
        return value * Factor;
    }

    public static int ScaleToInt(double value)
    {
        return (int)Math.Round(Scale(value));
    }

    public static float ScaleToFloat(double value)
    {
        return (float)Scale(value);
    }
}
