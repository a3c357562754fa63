/*
 * Base class for wizard scenarios and their slides. A scenario subclass fills Slides in order and
 * sets Title and AdditionalTitle as tokens. ScenarioBuilder shows Slides[CurrentSlide] and copies
 * each slide's content, commands, captions, visibility and enabled flags to the popup. Buttons
 * start hidden and disabled unless a slide sets them. Null captions fall back to Next and
 * Previous.
 */
using System.Collections.Generic;
using System.Windows;

namespace CyraRel.SharedLib.Dtm.PopupScenarios
{
    public class WizardScenarioModel : BindableBase
    {
        public string Title { get; set; }
        public string AdditionalTitle { get; set; }
        public WizardScenarios WizardScenarios;
        /// <summary>
        /// Builds a one-way binding to a translation source for the token, resolved against
        /// rootResourceProvider and updated on property change.
        /// </summary>
        public System.Windows.Data.Binding GenerateTranslationBindingSource(DependencyObject dependencyObject, FrameworkElement rootResourceProvider, string token)
        {
            var binding = new System.Windows.Data.Binding(nameof(MmSoftware.DtmManager.Gui.Globalization.TranslateBindingSource.TranslatedObject))
            {
                Source = new MmSoftware.DtmManager.Gui.Globalization.TranslateBindingSource(dependencyObject, token, "", rootResourceProvider),
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged,
                Mode = System.Windows.Data.BindingMode.OneWay
            };
            return binding;
        }
        public List<WizardSlide> Slides { get; set; }  = new List<WizardSlide>();
    }
}

namespace CyraRel.SharedLib.Dtm.PopupScenarios
{
    public class WizardSlide
    {
        public FrameworkElement Slide { get; set; } 
        public CommandHandler<object> NextBtn { get; set; }
        public CommandHandler PreviousBtn { get; set; }
        public string PreviousBtnContent;
        public Visibility PreviousBtnVisible = Visibility.Hidden;
        public Visibility NextBtnVisible = Visibility.Hidden;
        public string NextBtnContent;
        public bool PreviousBtnEnabled;
        public bool NextBtnEnabled;
    }
}
