/*
 * Binding converter that turns a ScanStates.ScanCleanStage into localized status text. It looks up
 * the stage's key and switches to the detail key when the parameter converts to 1. For the scanned
 * and clean-completed stages it then fills a {0} placeholder with a number. Null values, and
 * values that are neither enum nor int, give "N/A"; other failures give "N/ERR". ConvertBack
 * returns null.
 */
namespace App.Dashboard
{
    public sealed class StatusToTextConverter : System.Windows.Data.IValueConverter
    {
        public StatusToTextConverter()
        {
            return;
        }
        public System.Object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string text;
            ScanStates.ScanCleanStage stage;
            object result;
            if (value == null || (!(value is System.Enum) && !(value is int)))
            {
                return "N/A";
            }

            try
            {
                stage = (ScanStates.ScanCleanStage)value;
                text = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(stage));
                // A parameter that Convert.ToInt32 cannot convert is only traced and keeps the
                // main key's text, and any number other than 1 keeps it too.
                if (parameter != null)
                {
                    try
                    {
                        if (System.Convert.ToInt32(parameter) == 1)
                        {
                            text = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetDetailKey(stage));
                        }
                    }
                    catch (System.Exception exc)
                    {
                        System.Diagnostics.Trace.WriteLine(exc);
                    }
                }

                // TrialScanned and TrialCleanCompleted are formatted with 25, and the other four
                // listed stages with 100. For example, a localized TrialScanned text of "{0}%
                // scanned" becomes "25% scanned". A text with a malformed brace pattern makes
                // string.Format throw, which ends in "N/ERR". Stages without a case keep their
                // text unchanged.
                switch (stage)
                {
                    case ScanStates.ScanCleanStage.TrialScanned:
                        text = string.Format(text, 25);
                        break;
                    case ScanStates.ScanCleanStage.TrialFullScanned:
                        text = string.Format(text, 100);
                        break;
                    case ScanStates.ScanCleanStage.RegisterScanned:
                        text = string.Format(text, 100);
                        break;
                    case ScanStates.ScanCleanStage.TrialCleanCompleted:
                        text = string.Format(text, 25);
                        break;
                    case ScanStates.ScanCleanStage.TrialFullCleanCompleted:
                        text = string.Format(text, 100);
                        break;
                    case ScanStates.ScanCleanStage.RegisterCleanCompleted:
                        text = string.Format(text, 100);
                        break;
                }

                result = text;
            }
            catch (System.Exception)
            {
                result = "N/ERR";
            }

            return result;
        }
        public System.Object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
