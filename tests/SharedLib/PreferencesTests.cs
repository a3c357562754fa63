/*
 * Sets every display preference on the static Preferences class and saves them through
 * XmlOperations into a folder unique to the test. It then resets the statics and loads the file
 * back into a UserPreferences object. Because Preferences is static and shared, Dispose restores
 * the reset values, clears the temp path and deletes the folder.
 */
using System;
using System.IO;
using CyraRel.SharedLib.Dtm;
using Xunit;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// The display preferences are saved as XML under the DTM's temp folder and loaded back.
    /// </summary>
    public class PreferencesTests : IDisposable
    {
        /// <summary>
        /// A GUID in N format gives each test instance its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PreferencesTests" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void SavedPreferencesAreLoadedBack()
        {
            // The temp path is set first, since the save writes under it.
            Preferences.DtmsTempPath = this.folder;
            Preferences.ValuePrecision = 2;
            Preferences.SignificantPrecision = 7;
            Preferences.SelectedPrecision = 1;
            Preferences.FontTextSize = 17.5;
            Preferences.FontValueSize = 12;
            Preferences.GaugePrecision = 6;
            Preferences.Language = 1;
            Preferences.Layout = 1;

            new XmlOperations().SavePreferences();
            Assert.True(File.Exists(Path.Combine(this.folder, "UserPreferences.xml")));

            // Each reset value differs from the saved one (2 against 3, 17.5 against 14, and so
            // on), so the asserts pass only if the values come from the file.
            this.ResetPreferences();
            XmlOperations.UserPreferences loaded = new XmlOperations().LoadPreferences();

            Assert.Equal(2, loaded.ValuePrecision);
            Assert.Equal(7, loaded.SignificantPrecision);
            Assert.Equal(1, loaded.SelectedPrecision);
            Assert.Equal(17.5, loaded.FontTextSize);
            Assert.Equal(12, loaded.FontValueSize);
            Assert.Equal(6, loaded.GaugePrecision);
            Assert.Equal(1, loaded.Language);
            Assert.Equal(1, loaded.Layout);
        }

        public void Dispose()
        {
            this.ResetPreferences();
            Preferences.DtmsTempPath = "";
            // The folder may not exist if the test failed before saving; the delete is recursive.
            if (Directory.Exists(this.folder))
            {
                Directory.Delete(this.folder, true);
            }
        }

        private void ResetPreferences()
        {
            Preferences.ValuePrecision = 3;
            Preferences.SignificantPrecision = 5;
            Preferences.SelectedPrecision = 3;
            Preferences.FontTextSize = 14;
            Preferences.FontValueSize = 13;
            Preferences.GaugePrecision = 4;
            Preferences.Language = 0;
            Preferences.Layout = 0;
        }
    }
}
