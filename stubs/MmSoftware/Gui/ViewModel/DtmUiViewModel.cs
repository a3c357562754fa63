// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): root view model of a DTM user
// interface: its culture and its message channel to the DTM.
using System;
using System.Globalization;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Globalization;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public partial class DtmUiViewModel : ViewModelBase, IDtmUiViewModel, ICurrentCultureInfo
    {
        private readonly DtmUiMessaging dtmUiMessaging = new DtmUiMessaging();

        public event EventHandler CurrentCultureChanged;

        /// <summary>Raised after any user interface changed its culture, for translations bound in views.</summary>
        internal static event EventHandler AnyCultureChanged;

        public CultureInfo CurrentCulture { get; private set; } = CultureInfo.CurrentUICulture;

        /// <summary>Shows the user interface in <paramref name="culture"/> from now on.</summary>
        public void SetCulture(CultureInfo culture)
        {
            this.CurrentCulture = culture;
            ResourceProvider.Culture = culture;
            this.CurrentCultureChanged?.Invoke(this, EventArgs.Empty);
            AnyCultureChanged?.Invoke(this, EventArgs.Empty);
        }

        public DtmUiMessaging GetDtmUiMessaging()
        {
            return this.dtmUiMessaging;
        }
    }
}
