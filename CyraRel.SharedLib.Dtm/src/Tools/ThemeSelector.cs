/*
 * Provides an attached property that holds a theme dictionary URI. Setting it on a
 * FrameworkElement swaps that element's theme resources at runtime. The change callback loads the
 * new dictionary and puts it first in MergedDictionaries. It then removes earlier marker
 * dictionaries and any other dictionary whose source path contains "/Themes/".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CyraRel.SharedLib.Dtm.Tools
{
    public class ThemeSelector : DependencyObject
    {
        public static readonly DependencyProperty CurrentThemeDictionaryProperty =
            DependencyProperty.RegisterAttached(
                "CurrentThemeDictionary",
                typeof(Uri),
                typeof(ThemeSelector),
                new UIPropertyMetadata(null, CurrentThemeDictionaryChanged));

        public static Uri GetCurrentThemeDictionary(DependencyObject obj)
        {
            return (Uri)obj.GetValue(CurrentThemeDictionaryProperty);
        }
        public static void SetCurrentThemeDictionary(DependencyObject obj, Uri value)
        {
            obj.SetValue(CurrentThemeDictionaryProperty, value);
        }

        private static void CurrentThemeDictionaryChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // A target that is not a FrameworkElement stores the value but has no Resources to
            // change.
            if (obj is FrameworkElement)
            {
                ApplyTheme(obj as FrameworkElement, GetCurrentThemeDictionary(obj));
            }
        }

        private static void ApplyTheme(FrameworkElement targetElement, Uri dictionaryUri)
        {
            if (targetElement == null) return;

            //create the new dictionary
            ThemeResourceDictionary themeDictionary = null;
            // A null URI adds nothing, so the removal below strips all theme dictionaries and
            // leaves the element unthemed.
            if (dictionaryUri != null)
            {
                themeDictionary = new ThemeResourceDictionary { Source = dictionaryUri };
                // Inserting at index 0 gives the theme the lowest priority among merged
                // dictionaries, since later entries win on duplicate keys.
                targetElement.Resources.MergedDictionaries.Insert(0, themeDictionary);
            }

            // Find previous merged lib containing the ThemeResourceDictionary class as we need to remove it
            List<ThemeResourceDictionary> existingThemes = targetElement.Resources.MergedDictionaries.OfType<ThemeResourceDictionary>().Select(dictionary => dictionary).ToList();

            // Find default style merged library to remove it
            List<ResourceDictionary> defaultStyles = targetElement.Resources.MergedDictionaries.OfType<ResourceDictionary>().Select(dictionary => dictionary).ToList();


            // Now only remove the already existing ones if there are any
            foreach (var oldTheme in existingThemes)
            {
                // The list was taken after the insertion, so it contains the new dictionary, which
                // must be skipped.
                if (themeDictionary != oldTheme)
                    targetElement.Resources.MergedDictionaries.Remove(oldTheme);
            }

            foreach (var defaultStyle in defaultStyles)
            {
                // This snapshot includes marker dictionaries already removed above; removing a
                // missing item again does nothing. Dictionaries with a null Source, or with a
                // source outside a /Themes/ path, are kept.
                if ((themeDictionary != defaultStyle) && defaultStyle.Source != null && defaultStyle.Source.ToString().Contains("/Themes/"))
                {
                    targetElement.Resources.MergedDictionaries.Remove(defaultStyle);
                }
            }

        }
    }
}
