// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.Globalization): binding source whose
// TranslatedObject is the translation of a token, renewed when the user interface changes its culture.
using System.ComponentModel;
using System.Windows;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Gui.ViewModel;

namespace MmSoftware.DtmManager.Gui.Globalization
{
    public class TranslateBindingSource : INotifyPropertyChanged
    {
        private readonly ResourceToken token;

        /// <param name="target">The element whose property shows the text.</param>
        /// <param name="token">The key to translate.</param>
        /// <param name="ns">The token namespace of the key.</param>
        /// <param name="rootResourceProvider">The view the element belongs to.</param>
        public TranslateBindingSource(DependencyObject target, string token, string ns, FrameworkElement rootResourceProvider)
        {
            this.token = new ResourceToken(ns, token);
            DtmUiViewModel.AnyCultureChanged += (sender, e) => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.TranslatedObject)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object TranslatedObject => ResourceProvider.Default.TranslateToken(this.token);
    }
}
