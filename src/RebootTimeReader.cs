/*
 * Reads Windows event logs and walks WPF element trees. GetLastRebootTime lists log names, reads
 * the Diagnostics-Performance operational log through, then traces System log sources newest
 * first; any exception goes to the application log. The tree walkers recurse depth-first, yielding
 * a node before its subtree; FindDescendants gets each node's children from GetTreeChildren.
 */
#region USING DIRECTIVES

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Xml.Linq;
using System.Windows.Media.Animation;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Diagnostics.Eventing.Reader;
using System.Diagnostics;
//USER DIRECTIVES


#endregion

public sealed class RebootTimeReader
{
   
internal DateTime GetLastRebootTime()
    {
        // Taken before any log access, this local time is what the method returns; the reads below
        // only write to trace output.
        DateTime retVal = DateTime.Now;

        try
        {
                using EventLogSession session = new EventLogSession();
                IEnumerable<string> logNames = session.GetLogNames();
                // Contains is case-sensitive, so only log names holding "Master" in exactly that
                // casing are traced.
                foreach (string logname in logNames.Where(x => x.Contains("Master") ))
                {
                    Trace.WriteLine(logname);
                }
                
                EventLogQuery eventLog = new EventLogQuery(@"Microsoft-Windows-Diagnostics-Performance/Operational", PathType.LogName, "*");
                using EventLogReader logReader = new EventLogReader(eventLog);
 
                // ReadEvent returns null once the log is exhausted, which ends the loop.
                EventRecord currentEvent = logReader.ReadEvent();
                while (currentEvent != null)
                {
                    currentEvent = logReader.ReadEvent();
                    
                } 
            
                using EventLog systemLog = new EventLog("System", ".");
                EventLogEntryCollection eventEntries = systemLog.Entries;
                int count = eventEntries.Count;
                // Counting down from Count - 1 visits the newest entry first; an empty log gives
                // count 0 and the loop never runs.
                for (int index = count - 1; index >= 0; index--)
                {
                    EventLogEntry entry = eventEntries[index];
                    Trace.WriteLine(entry.Source);
                }
        }
        catch (Exception e)
        {
            //log  error
            AppContext.Log.LogError("cSystemStartTime|GetLastRebootTime", e);
        }

        return retVal;
    }
}

public sealed partial class LogicalChildrenConverter : IValueConverter
{
     
    /// <summary>
    /// Each logical child is yielded, then its whole subtree, before the next sibling; OfType drops
    /// children such as strings that are not DependencyObjects.
    /// </summary>
    private static IEnumerable<DependencyObject> GetLogicalDescendants(DependencyObject parent)
    {
        foreach (DependencyObject child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
        {
            yield return child;

            foreach (DependencyObject descendant in GetLogicalDescendants(child))
            {
                yield return descendant;
            }
        }
    }
}

/// <summary>
/// Extensions for System.Windows object unleashing the features of Visual Tree Traversal
/// </summary>
public static class TreeExtensions
{
    /// <summary>
    ///     Recursively walks down the tree below the given object and returns every descendant of type T
    /// </summary>
    /// <param name="parent">Dependency Object</param>
    /// <returns>All descendants of type T</returns>
    
    private static IEnumerable<T> FindDescendants<T>(this DependencyObject parent) 
            where T : DependencyObject
    {
        // A null parent yields nothing, so the recursive call below ends quietly on a null child.
        if (parent != null)
        {
            IEnumerator<DependencyObject> childEnumerator = GetTreeChildren(parent).GetEnumerator();

            while (childEnumerator.MoveNext())
            {
                DependencyObject child = childEnumerator.Current;

                // A match does not stop descent: for a Grid holding a StackPanel with a Button,
                // FindDescendants<Button> yields the Button, reached through the StackPanel.
                if (child != null && child is T)
                {
                    yield return (T)child;
                }

                IEnumerator<T> descendantEnumerator = child.FindDescendants<T>().GetEnumerator();

                while (descendantEnumerator.MoveNext())
                {
                    T descendant = descendantEnumerator.Current;
                    yield return descendant;
                }
            }
        }

        yield break;
    }

    /// <summary>
    ///     Returns the logical children of content and framework elements, otherwise the visual children
    /// </summary>
    /// <param name="parent">Dependency Object</param>
    /// <returns>Direct children of the object</returns>
    private static IEnumerable<DependencyObject> GetTreeChildren(DependencyObject parent)
    {
        if (parent==null)
        {
          yield break;  
        }
        // Content and framework elements use the logical tree, so template-generated parts are not
        // visited; any other object uses VisualTreeHelper.
        if (parent is System.Windows.ContentElement || parent is FrameworkElement)
        {
            IEnumerator children=LogicalTreeHelper.GetChildren(parent).GetEnumerator();
            while(children.MoveNext())
            {
                object current=children.Current;
                DependencyObject childObject=current as DependencyObject;
                // Logical children can be plain objects such as text; they are skipped because
                // they have no children to search.
                if (childObject==null)
                {
                  continue;  
                }
                yield return (DependencyObject)current;
            }
        }
        else
        {
            int childCount=System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int index=0;index<childCount;index++)
            {
                yield return System.Windows.Media.VisualTreeHelper.GetChild(parent,index);
            }
        }
    }
}
