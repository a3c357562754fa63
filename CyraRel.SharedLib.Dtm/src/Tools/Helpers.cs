/*
 * Walks WPF element trees depth first and yields every descendant of a given type, one method over
 * the logical tree and one over the visual tree. Both are lazy iterators, so the walk runs only as
 * the result is enumerated, and a null root yields nothing.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace CyraRel.SharedLib.Dtm.Tools
{
    public class Helpers
    {
        public static IEnumerable<T> FindLogicalChildren<T>(DependencyObject depObj)
            where T : DependencyObject
        {
            if (depObj != null)
            {
                foreach (var rawChild in LogicalTreeHelper.GetChildren(depObj))
                {
                    // Logical children can be plain objects such as strings; those are skipped and
                    // not descended into.
                    if (rawChild is DependencyObject)
                    {
                        var child = (DependencyObject)rawChild;
                        if (child is T)
                        {
                            yield return (T)child;
                        }

                        // Recursion continues below a match, so nested matches are yielded after
                        // their ancestor.
                        foreach (var childOfChild in FindLogicalChildren<T>(child))
                        {
                            yield return childOfChild;
                        }
                    }
                }
            }
        }

        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                // The visual tree exists only once templates are applied, so an element that has
                // not been laid out may report no children.
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

    }
}
