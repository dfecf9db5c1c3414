/*
 * Binding converter that maps a ScanStates.ScanCleanStage, passed as an enum or a boxed int, to a
 * hex color string. Only RegisterCleanCompleted gives #4A9217. The no-item, scanned and trial
 * clean-completed stages give #FB7000. None, NotScanned, values without a case, other input types
 * and cast failures all fall back to #596375. ConvertBack returns null.
 */
namespace App.Dashboard
{
    public sealed class StatusToColorConverter : System.Windows.Data.IValueConverter
    {
        public StatusToColorConverter()
        {
            return;
        }
        public System.Object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ScanStates.ScanCleanStage stage;
            object result;
            // Null and any value that is neither an enum nor an int skip the cast and get the
            // neutral color.
            if (value is System.Enum || value is int)
            {
                try
                {
                    // If unboxing to ScanCleanStage throws, the catch returns the neutral #596375
                    // rather than failing the binding.
                    stage = (ScanStates.ScanCleanStage)value;
                    switch (stage)
                    {
                        case ScanStates.ScanCleanStage.None:
                        case ScanStates.ScanCleanStage.NotScanned:
                            result = "#596375";
                            break;
                        case ScanStates.ScanCleanStage.NoItemFound:
                        case ScanStates.ScanCleanStage.NoItemFullFound:
                            result = "#FB7000";
                            break;
                        case ScanStates.ScanCleanStage.TrialScanned:
                        case ScanStates.ScanCleanStage.TrialFullScanned:
                        case ScanStates.ScanCleanStage.RegisterScanned:
                            result = "#FB7000";
                            break;
                        case ScanStates.ScanCleanStage.TrialCleanCompleted:
                        case ScanStates.ScanCleanStage.TrialFullCleanCompleted:
                            result = "#FB7000";
                            break;
                        case ScanStates.ScanCleanStage.RegisterCleanCompleted:
                            result = "#4A9217";
                            break;
                        // A value with no case, such as an int outside the enum's members, also
                        // uses the neutral color.
                        default:
                            result = "#596375";
                            break;
                    }
                }
                catch (System.Exception)
                {
                    result = "#596375";
                }
            }
            else
            {
                result = "#596375";
            }

            return result;
        }
        public System.Object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
