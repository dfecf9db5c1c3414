/*
 * Inverts boolean binding values in both directions and passes anything else through unchanged;
 * because ProvideValue returns the instance itself, XAML can use it inline without declaring a
 * resource.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace App.Dashboard
{
    public sealed class BooleanNegationConverter : MarkupExtension, IValueConverter
    {
        public BooleanNegationConverter() { }
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        /// <summary>
        /// For example, true becomes false, while null or a string comes back as given.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => (((value is bool) ? ((bool)value == false) : value));
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => Convert(value, targetType, parameter, culture);
    }
}
