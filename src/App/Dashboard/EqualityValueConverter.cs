/*
 * Lets WPF bindings test a value against a parameter: Convert gives true only when both are
 * non-null and their ToString texts match, and ConvertBack returns the parameter for true,
 * otherwise null.
 */
using System;
using System.Windows.Data;

namespace App.Dashboard
{
	public sealed class EqualityValueConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if(value == null || parameter == null)
			{
				return false;
			}
			string valueText = value.ToString();
			string parameterText = parameter.ToString();
			return valueText == parameterText;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if(System.Convert.ToBoolean(value))
			{
				return parameter;
			}
			return null;
		}
	}
}
