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
            public void CloseWindow()
            {
                ControlExtensions.CloseWindow(((FrameworkElement)ControlExtensions.GetView(Owner)).Name);
            }
        }

        private sealed partial class DisplayState
        {
            /// <summary>
            /// A result of the junk or privacy scan.
            /// </summary>
            public bool IsJunkOrPrivacyResult(ScanResult result)
            {
                return result.JunkFoundItem != null || result.PrivacyFoundItem != null;
            }
        }

        private sealed partial class ResultItemState
        {
            /// <summary>
            /// A privacy folder entry; false stops the walk once the limit is passed.
            /// </summary>
            public bool AddPrivacyEntry(string path)
            {
                return Add(path, "a");
            }

            /// <summary>
            /// A junk folder entry.
            /// </summary>
            public bool AddJunkEntry(string path)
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
