using System.Windows;
using ElraRo.Base;

namespace App.Dashboard
{
    /// <summary>
    /// The junk/privacy nag's closures: closing its window, the junk/privacy filter, one row per folder entry.
    /// </summary>
    public sealed partial class JunkPrivacyNagViewModel
    {
        private sealed partial class DispatchState
        {
            public void ilv()
            {
                ControlExtensions.CloseWindow(((FrameworkElement)ControlExtensions.GetView(Owner)).Name);
            }
        }

        private sealed partial class DisplayState
        {
            /// <summary>
            /// A result of the junk or privacy scan.
            /// </summary>
            public bool ily(ScanResult result)
            {
                return result.JunkFoundItem != null || result.PrivacyFoundItem != null;
            }

            public bool ilz(ScanResult result)
            {
                return ily(result);
            }
        }

        private sealed partial class ResultItemState
        {
            /// <summary>
            /// A privacy folder entry; false stops the walk once the limit is passed.
            /// </summary>
            public bool ilr(string path)
            {
                return Add(path, "a");
            }

            /// <summary>
            /// A junk folder entry.
            /// </summary>
            public bool ils(string path)
            {
                return Add(path, "P");
            }

            private bool Add(string path, string iconFont)
            {
                Context.Items.Add(new ScanResultItem { IconFont = iconFont, ScanArea = Item.ScanArea, Location = path, ScanCompletedlevel = Item.ScanCompletedlevel });
                State.LimitReached = Context.Items.Count > State.ScanLimit;
                return !State.LimitReached;
            }
        }
    }
}
