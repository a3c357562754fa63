/*
 * Backs the preparation page. It loads a local HTML instruction page into a WebBrowser and lets
 * the user print it. When the user confirms, it sets the linked test's status to true, which marks
 * that test completed, and then closes the page through CloseAction, which the caller must assign
 * before that command runs. It also reloads offline data whenever the DTM reports an offline-data
 * update.
 */
using System;
using CyraRel.SharedLib.Dtm;
using MmSoftware.DtmManager.Gui.ViewModel;
using CyraRel.HartDevice.Dtm.Shared.SilTest;
using System.Windows.Controls;

namespace CyraRel.HartDevice.Dtm.Gui.SilTest.SilReport
{
    class SilPreparationViewModel : PageViewModel
    {
        private WebBrowser _webControl;
        private ISilTestModel _silTestModel;

        public SilPreparationViewModel(IDtmUiViewModel dtmVM, ISilTestModel silTestModel)
        {
            base.Initialize(dtmVM);
            _silTestModel = silTestModel;
            WebControl = new WebBrowser();
            // Device names containing "Mpt" use the Mpt folder and all others use Mpc (the test
            // name is the same on both SIL pages). The culture name picks the language subfolder,
            // so Mpt with de-DE ends in SilReadMe\Mpt/de-DE/html/Sil.html under the DTM root path.
            // The cast requires dtmVM to implement ICurrentCultureInfo.
            string deviceDir = DtmUiViewModel.DeviceName.Contains("Mpt") ? "\\Mpt" : "\\Mpc";
            var newspath = String.Format("file:///{0}/{1}/html/Sil.html",
                $"{Preferences.DtmsRootPath}\\SilReadMe{deviceDir}", ((ICurrentCultureInfo)dtmVM).CurrentCulture.CompareInfo.Name);
            WebControl.Navigate(newspath);
            ReadyToTest = new CommandHandler(Ready, true);
            Print = new CommandHandler(PrintHtml, true);
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            base.GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }

        private void PrintHtml()
        {
            // Printing runs the MSHTML Print command on the document currently loaded in the
            // browser.
            var ver = _webControl.Document as mshtml.IHTMLDocument2;
            ver.execCommand("Print", false, null);
        }

        private void Ready()
        {
            _silTestModel.TestStatus = true;
            CloseAction();
        }

        public WebBrowser WebControl
        {
            get => _webControl;
            set => SetProperty(ref _webControl, value);
        }

        public CommandHandler ReadyToTest { get; set; }
        public CommandHandler Print { get; set; }
        public Action CloseAction { get; set; }

        protected override void HandleDtmSpecificEvent(Fdt.FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {
            #region Normal Class

            base.HandleDtmSpecificEvent(eventMessages);

            foreach (var eventMessage in eventMessages)
            {
                if (eventMessage is MmSoftware.DtmManager.DtmUiMessages.OfflineDataUpdateMessage)
                {
                    RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.OfflineData);
                }
            }

            #endregion
        }
    }
}
