/*
 * Converts a bound element into a list of its logical descendants, taken at conversion time; a
 * value that is not a DependencyObject gives null, and ConvertBack sends nothing back to the
 * source.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

public sealed partial class LogicalChildrenConverter
{
    /// <summary>
    /// The logical descendants of the bound element.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        DependencyObject parent = value as DependencyObject;
        return parent == null ? null : GetLogicalDescendants(parent).ToList();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }
}
