/*
 * One-way WPF binding converter that halves a bound double; converting back always throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace App.Dashboard
{
    public sealed class HalfValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing throws unless value is a boxed double (a boxed int fails). Example: 120.0
            // becomes 60.0.
            return (double)value / 2;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
