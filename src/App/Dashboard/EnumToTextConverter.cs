/*
 * Binding converter that turns an enum value into display text using EnumKeyResolver keys and
 * LocalizedStrings. The converter parameter chooses which key to use and whether to localize it. A
 * boxed int is read as a ScanStates.ScanLevel. Failures become short marker strings instead of
 * exceptions, so the binding always gets something back; ConvertBack returns null.
 */
namespace App.Dashboard
{
    public sealed class EnumToTextConverter : System.Windows.Data.IValueConverter
    {
        public EnumToTextConverter()
        {
            return;
        }
        public System.Object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int mode;
            ScanStates.ScanLevel level;
            object result;
            if (value is System.Enum)
            {
                try
                {
                    if (parameter != null)
                    {
                        // A parameter that is not an integer, such as "abc", falls back to mode 1,
                        // the same as passing no parameter. A number outside 1 to 5, such as "7",
                        // reaches the default branch and gives "N/A".
                        if (!int.TryParse(parameter.ToString(), out mode))
                        {
                            mode = 1;
                        }
                        // Modes: 1 is the localized main key, 2 the localized detail key, 3 the
                        // raw detail key, 4 the localized short key and 5 the raw short key.
                        switch (mode)
                        {
                            case 1:
                                result = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(value as System.Enum));
                                break;
                            case 2:
                                result = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetDetailKey(value as System.Enum));
                                break;
                            case 3:
                                result = EnumKeyResolver.GetDetailKey(value as System.Enum);
                                break;
                            case 4:
                                result = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetShortKey(value as System.Enum));
                                break;
                            case 5:
                                result = EnumKeyResolver.GetShortKey(value as System.Enum);
                                break;
                            default:
                                result = "N/A";
                                break;
                        }
                    }
                    else
                    {
                        result = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(value as System.Enum));
                    }
                }
                catch (System.Exception)
                {
                    // Any exception from key resolution or localization is shown as "N/ERR" and
                    // does not reach the binding.
                    result = "N/ERR";
                }
            }
            else if (value is int)
            {
                try
                {
                    // Only a boxed int reaches this branch; if the cast to ScanLevel or the lookup
                    // throws, the text becomes "N/ENUM".
                    level = (ScanStates.ScanLevel)value;
                    result = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(level));
                }
                catch (System.Exception)
                {
                    result = "N/ENUM";
                }
            }
            else
            {
                // Strings, null and every other type give "N/A".
                result = "N/A";
            }

            return result;
        }
        public System.Object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
