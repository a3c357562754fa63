/*
 * Drives the user changes page view model with two test doubles: a UI view model whose
 * translations the test can edit, and a device model resource provider that names any token. Two
 * logs are added in turn. The page numbers them from 1, keeps their values as given, and fills
 * ParamId from the UI translation, or from the device resources for a token the UI does not know.
 * Raising the UI's culture event must then re-translate the name and raise PropertyChanged for
 * ParamId, leaving the values alone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Gui.ViewModel;
using Xunit;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// A change log entry keeps its old and new value on the user changes page, where its
    /// parameter name is translated, again after a culture change.
    /// </summary>
    public class ParamChangeLogTests
    {
        [Fact]
        public void LoggedChangeKeepsOldAndNewValueWithTranslatedName()
        {
            var ui = new UiViewModel();
            var page = new ParameterChangesControlViewModel(ui, new DeviceModelResources());

            page.AddParameterLog(new ParamChangeLog { ParamIdToken = "UpperRangeValue", OldValue = "100", NewValue = "250" });
            page.AddParameterLog(new ParamChangeLog { ParamIdToken = "DeviceOnlyParameter", OldValue = "0", NewValue = "1" });

            ParamChangeLog first = page.LogCollection[0];
            // Ids follow the order of adding: 1 here, 2 for the second log.
            Assert.Equal(1, first.Id);
            Assert.Equal("100", first.OldValue);
            Assert.Equal("250", first.NewValue);
            Assert.Equal("Upper range value", first.ParamId);

            // Not known to the user interface: the device model's resources name it.
            ParamChangeLog second = page.LogCollection[1];
            Assert.Equal(2, second.Id);
            Assert.Equal("Device parameter DeviceOnlyParameter", second.ParamId);

            var changed = new List<string>();
            // Subscribed just before the culture change, so only the notifications that change
            // causes are collected.
            first.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // The translation is changed in place before the event fires, so the page has to ask
            // again to pick it up.
            ui.Texts["UpperRangeValue"] = "Górna wartość zakresu";
            ui.RaiseCultureChanged();

            Assert.Equal("Górna wartość zakresu", first.ParamId);
            Assert.Contains(nameof(ParamChangeLog.ParamId), changed);
            Assert.Equal("250", first.NewValue);
        }

        /// <summary>Translates the keys it holds; others come back in parentheses, as untranslated tokens do.</summary>
        private class UiViewModel : IDtmUiViewModel
        {
            public Dictionary<string, string> Texts { get; } = new Dictionary<string, string> { { "UpperRangeValue", "Upper range value" } };

            public event EventHandler CurrentCultureChanged;

            public CultureInfo CurrentCulture => CultureInfo.InvariantCulture;

            public string TranslateToken(ResourceToken token)
            {
                string text;
                // An unknown key such as DeviceOnlyParameter comes back as (DeviceOnlyParameter).
                return this.Texts.TryGetValue(token.Key, out text) ? text : "(" + token.Key + ")";
            }

            public void RaiseCultureChanged()
            {
                // With no subscriber, the null-conditional call does nothing.
                this.CurrentCultureChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private class DeviceModelResources : IResourceProvider
        {
            public string TranslateToken(ResourceToken token)
            {
                return this.TranslateToken(token, CultureInfo.CurrentUICulture);
            }

            public string TranslateToken(ResourceToken token, CultureInfo culture)
            {
                // The culture is ignored, so the expected text is fixed: the prefix plus the key.
                return "Device parameter " + token.Key;
            }
        }
    }
}
