/*
 * Runs the SIL proof test page. On initialization it builds one shared test-state model from the
 * six ids in TestIds and hands that instance to the DTM in a registration request. When the page
 * control loads, it wires one command per test button. Most commands only ask the online UI view
 * model to open a popup keyed by a test id, so these strings have to match what that popup side
 * expects. Report generation resets each test's default result and sends a cancellable PDF
 * request, and the matching response comes back through ProcessMessage, which opens a preview
 * window.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using CyraRel.HartDevice.Dtm.Gui.SilTest;
    using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
    using CyraRel.HartDevice.Dtm.Shared.SilTest;
    using CyraRel.HartUniversal.Dtm;
    using CyraRel.SharedLib.Dtm;
    using Fdt;
    using Fdt.Dtm;
    using MmSoftware.DtmManager.DtmUiMessages;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Windows;

    public class SilProofTestViewModel : PageViewModel
    {
        /// <summary>
        /// Backing field for SilTestVM. It is created once in CustomInitialize, and the same
        /// instance is what the registration request carries to the DTM.
        /// </summary>
        private SilTestViewModel _silTestVM;

        public SilProofTestViewModel()
        {
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            // Routes DTM-specific events to HandleDtmSpecificEvent below, where offline data
            // updates trigger a refresh of the loop-current control.
            GetDtmUiMessaging().DtmSpecificEventOccured += this.HandleDtmSpecificEvent;
            // The indexes used on Tests further down, 0 for preparation and 5 for the report,
            // match the positions of ReadInfoVerifyConn and GenerateSilReport in TestIds.
            SilTestVM = new SilTestViewModel(TestIds);
            // Passes the model instance itself, not a copy made here, inside a RegSilTestVmRequest
            // tagged with a fresh invoke id.
            SendRequestMessages(new FdtList<DtmRequestMessage>
                                    {
                                        new RegSilTestVmRequest(GetInvokeId()) { SilTestVM = SilTestVM }
                                    });
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // Reads control values from the Instance data source, not the Device source that the
            // temperature page polls.
            RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.Instance);

            // The commands are created only when the page control loads, so they are null before
            // the first load and are replaced by new handlers on every later load.
            AOLoopTestCommand = new CommandHandler(AOLoopTest, true);
            MeasurePressureTestCommand = new CommandHandler(MeasurePressureTest, true);
            TemperatureTestCommand = new CommandHandler(TemperatureTest, true);
            AlarmModulesTestCommand = new CommandHandler(AlarmModulesTest, true);
            GenerateSilReportCommand = new CommandHandler(GenerateSilReport, true);
            PreparationTestCommand = new CommandHandler(PreparationTest, true);
            DA_TrimCommand = new CommandHandler(DA_Trim, true);
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
        }

        protected override void CreateControlData()
        {
            // Registers the only control of this page; PrimaryVariableLoopCurrent looks it up
            // again by the same parameter id.
            this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableLoopCurrentId, TextBoxType.Text));
        }

        public TextBoxControlViewModel PrimaryVariableLoopCurrent
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.PrimaryVariableLoopCurrentId);
            }
        }

        public CommandHandler AOLoopTestCommand { get; set; }

        public CommandHandler MeasurePressureTestCommand { get; set; }

        public CommandHandler TemperatureTestCommand { get; set; }

        public CommandHandler AlarmModulesTestCommand { get; set; }

        public CommandHandler GenerateSilReportCommand { get; set; }

        public CommandHandler PreparationTestCommand { get; set; }

        public CommandHandler DA_TrimCommand { get; set; }

        public SilTestViewModel SilTestVM
        {
            get { return _silTestVM; }
            set { SetProperty(ref _silTestVM, value, "SilTestVM"); }
        }

        /// <summary>
        /// Position matters: the test methods pick popup keys by index (1 to 5), and
        /// GenerateSilReport and PreparationTest index SilTestVM.Tests with the same numbering.
        /// The MPT page sets its own tests in its constructor, with the same positions 0 and 5.
        /// </summary>
        protected string[] TestIds = new string[]
            {
                "ReadInfoVerifyConn",
                "AOLoopTest",
                "MeasurePressureTest",
                "TemperatureTest",
                "AlarmModulesTest",
                "GenerateSilReport"
            };

        /// <summary>
        /// Uses a literal popup key that is not part of TestIds, with an empty parameter list.
        /// </summary>
        private void DA_Trim()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("DA_Trim", new List<string>()); 
        }

        private void AOLoopTest()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup(TestIds[1], new List<string>());
        }

        /// <summary>
        /// This is the only popup that is given a parameter list, holding just the primary variable
        /// id.
        /// </summary>
        private void MeasurePressureTest()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup(TestIds[2],
                new List<string> { ParameterIds.PrimaryVariableId });
        }

        private void TemperatureTest()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup(TestIds[3], new List<string>());
        }

        private void AlarmModulesTest()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup(TestIds[4], new List<string>());
        }

        private void GenerateSilReport()
        {
            // Shows the in-progress marker and hides the done marker on the report entry at index
            // 5 before the request is sent.
            SilTestVM.Tests[5].InProgress = Visibility.Visible;
            SilTestVM.Tests[5].TestDoneVisibility = Visibility.Collapsed;
            // Refills every test's DefaultEmptyResult with its translated test name and the
            // translated NotStarted status before the PDF request goes out.
            foreach (ISilTestModel test in SilTestVM.Tests)
            {
                test.DefaultEmptyResult.TestName = TranslateToken(new MmSoftware.DtmManager.Globalization.ResourceToken("", test.TestName));
                test.DefaultEmptyResult.ResultStatus = TranslateToken(new MmSoftware.DtmManager.Globalization.ResourceToken("", "NotStarted"));
            }
            // Sent as cancellable; the GeneratePdfResponse that comes back is turned into a
            // preview window in ProcessMessage.
            SendCancellableRequestMessages(new FdtList<DtmRequestMessage>
                                    {
                                        new GeneratePdfRequest(GetInvokeId()){Id = TestIds[5]}
                                    });
        }

        /// <summary>
        /// Opens a modeless window 1000 units wide; Show returns at once, so this method does not
        /// wait for the user to save or close.
        /// </summary>
        public void DisplayPdfInNewWindow(MigraDoc.DocumentObjectModel.Document pdfDocument)
        {
            Window window = new Window() { Width = 1000 };
            SilTest.SilReport.SilReportPreview silReportPreview = new SilTest.SilReport.SilReportPreview();
            silReportPreview.SaveBtn.Content = TranslateToken(new MmSoftware.DtmManager.Globalization.ResourceToken("", "SaveAsPdf"));
            silReportPreview.DataContext = new SilTest.SilReport.SilReportPreviewViewModel(pdfDocument);
            window.Content = silReportPreview;
            window.Title = TranslateToken(new MmSoftware.DtmManager.Globalization.ResourceToken("", "SilProofTestReport"));
            window.Show();
        }

        private void PreparationTest()
        {
            Window window = new Window();
            window.Width = 1200;
            SilTest.SilReport.SilPreparation silPreparation = new SilTest.SilReport.SilPreparation();
            // The preparation view model receives the UI view model and only the first test entry,
            // Tests[0], which belongs to ReadInfoVerifyConn.
            SilTest.SilReport.SilPreparationViewModel silPreparationVM = new SilTest.SilReport.SilPreparationViewModel(DtmUiViewModel, SilTestVM.Tests[0]);
            // Lets the preparation view model close its own window without holding a reference to
            // it.
            silPreparationVM.CloseAction = window.Close;
            silPreparation.DataContext = silPreparationVM;
            window.Content = silPreparation;
            window.Title = TranslateToken(new MmSoftware.DtmManager.Globalization.ResourceToken("", "SilPreparationReadMe"));
            window.Show();
        }
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (var eventMessage in eventMessages)
            {
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.Instance);
                }
            }
        }

        /// <summary>
        /// Only GeneratePdfResponse is handled here. An exception while building the preview is
        /// logged, and base.ProcessMessage still runs for every message.
        /// </summary>
        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            try
            {
                if (dtmResponseMessage is GeneratePdfResponse)
                {
                    var generatePdfResponse = dtmResponseMessage as GeneratePdfResponse;
                    DisplayPdfInNewWindow(generatePdfResponse.PdfDocument);
                }
            }
            catch (Exception ex)
            {
                LogException("ProcessMessages", ex);
            }
            base.ProcessMessage(dtmResponseMessage);
        }
    }
}
