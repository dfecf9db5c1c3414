/*
 * A WPF binding converter that divides a bound double by four and passes values back unchanged.
 */
using System;
using System.Windows.Data;

public sealed class QuarterScaleConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Unboxing needs a boxed double; an int or null value throws here.
        return ((double)value) / 4.0;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        return value;
    }
}
