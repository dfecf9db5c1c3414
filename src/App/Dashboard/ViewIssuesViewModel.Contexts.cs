/*
 * Builds the issue-list entry for one junk or privacy finding. Every Show method leads into Add,
 * which runs on the UI dispatcher so callers on a worker thread can use it. The first call
 * registers the result in the flat list and creates its tree node, and each call with a path adds
 * a file child under that node.
 */
namespace App.Dashboard
{
    using System;
    using System.Windows;
    using System.Windows.Threading;

    public sealed partial class ViewIssuesViewModel
    {
        /// <summary>
        /// A junk or privacy finding in the issue list: one row in LsJunkPrivScandata and one node in
        /// the tree, with a child per file of a found folder.
        /// </summary>
        private sealed partial class DetailContext
        {
            private ScanResultNode node;

            public void ShowPrivacyItem()
            {
                Add(Result.PrivacyFoundItem.FileDetails, false);
            }

            public void ShowPrivacyItem(string path)
            {
                Add(path, true);
            }

            public void ShowJunkItem()
            {
                Add(Result.JunkFoundItem.FileDetails, false);
            }

            public void ShowJunkItem(string path)
            {
                Add(path, true);
            }

            private void Add(string name, bool isFile)
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate
                {
                    if (node == null)
                    {
                        // The node is created on the first call only. With a path, the node is
                        // named by the subcategory, so a folder's files sit under a parent
                        // labelled by category; otherwise it takes the found item's details.
                        node = new ScanResultNode { Result = Result, Name = isFile ? Result.SubCategoryString : name };
                        Owner.LsJunkPrivScandata.Add(Result);
                        Owner.LsJunkPrivScandataTree.Add(node);
                    }
                    if (isFile)
                    {
                        node.Children.Add(new ScanResultNode { Result = Result, Name = name });
                    }
                }));
            }
        }
    }
}
