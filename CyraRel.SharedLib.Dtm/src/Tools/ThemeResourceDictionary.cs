/*
 * Marker subclass that lets ThemeSelector tell its theme dictionaries apart from other merged
 * dictionaries.
 */
using System.Windows;

namespace CyraRel.SharedLib.Dtm.Tools
{
    public class ThemeResourceDictionary : ResourceDictionary
    {
        public ThemeResourceDictionary()
        {
        }
    }
}
