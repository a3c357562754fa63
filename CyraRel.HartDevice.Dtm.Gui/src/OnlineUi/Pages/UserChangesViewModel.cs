/*
 * Shows the log of user parameter changes. On load it builds the change-list view model once, from
 * the device model resource provider of either the online or the offline UI view model, shows a
 * spinner, and requests log records along with the count it already holds. ProcessMessage appends
 * the returned NewRecords to that list and hides the spinner. Export asks for a CSV path and sends
 * a cancellable export request carrying only the file name. Loading and unloading also set the
 * loaded flag and arm the one-shot timer under the same lock used by the other pages.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using CyraRel.HartDevice.Dtm.Gui.OfflineUi;
    using CyraRel.SharedLib.Dtm;
    using CyraRel.SharedLib.Dtm.DtmUiMessage;
    using CyraRel.SharedLib.Dtm.Gui.Controls;
    using CyraRel.SharedLib.Dtm.Shared.DtmUiMessage;
    using Fdt;
    using Fdt.Dtm;
    using Microsoft.Win32;
    using MmSoftware.DtmManager.DtmUiMessages;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Windows;

    public class UserChangesViewModel : PageViewModel
    {
        /// <summary>
        /// One-shot timer that also serves as the lock guarding _pageLoaded.
        /// </summary>
        private readonly System.Threading.Timer _cyclicReadTimer;

        public UserChangesViewModel()
        {
            _cyclicReadTimer = new System.Threading.Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();

            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                _cyclicReadTimer.Change(_timerTick, System.Threading.Timeout.Infinite);
            }

            // Only the first load that finds a resource provider builds the list. Later loads
            // reuse it, so records gathered earlier stay in place.
            if (ParameterChangesControlVM == null)
            {
                // Any UI view model that is not the online type is cast to the offline type.
                if (DtmUiViewModel is OnlineParameterUiViewModel)
                {
                    var dmro = (DtmUiViewModel as OnlineParameterUiViewModel).DeviceModelResourceProvider;
                    if (dmro != null)
                    {
                        this.ParameterChangesControlVM = new ParameterChangesControlViewModel(DtmUiViewModel, dmro);
                    }
                }
                else
                {
                    var dmro = (DtmUiViewModel as OfflineParameterUiViewModel).DeviceModelResourceProvider;
                    if (dmro != null)
                    {
                        this.ParameterChangesControlVM = new ParameterChangesControlViewModel(DtmUiViewModel, dmro);
                    }
                }
            }

            // The spinner stays visible until a GetUserLogsResponse is processed in
            // ProcessMessage.
            this.SpinningWheelVisibility = Visibility.Visible;

            SendRequestMessages(new FdtList<DtmRequestMessage>
                                    {
                                        new GetUserLogsRequest(GetInvokeId())
                                        { 
                                            // Tells the DTM how many records the list already
                                            // holds: for example 0 on the first load, or 25 on a
                                            // later load after a first response added 25 records;
                                            // 0 while no resource provider has built the list.
                                            CurrentNumberOfRecords           = ParameterChangesControlVM?.LogCollection.Count ?? 0
                                        }
                                    });

            // The export command is created only on load, so it is null until the page has loaded
            // once.
            ExportCommand = new CommandHandler(ExportDataRequest, true);
        }

        public CommandHandler ExportCommand { get; set; }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
            lock (_cyclicReadTimer)
            {
                _pageLoaded = false;
            }
        }

        protected override void CreateControlData()
        {
        }

        /// <summary>
        /// Backing field for ParameterChangesControlVM; it stays null until PageControlLoaded finds
        /// a resource provider.
        /// </summary>
        private ParameterChangesControlViewModel _parameterChangesControlVM;



        public ParameterChangesControlViewModel ParameterChangesControlVM
        {
            get { return _parameterChangesControlVM; }

            set { SetProperty(ref _parameterChangesControlVM, value, "ParameterChangesControlVM"); }
        }

        /// <summary>
        /// Backing field for SpinningWheelVisibility; it is set to Visible on each load and
        /// Collapsed when logs arrive.
        /// </summary>
        private Visibility _spinningWheelVisibility;

        public Visibility SpinningWheelVisibility
        {
            get { return _spinningWheelVisibility; }
            set { SetProperty(ref _spinningWheelVisibility, value, "SpinningWheelVisibility"); }
        }

        private void ExportDataRequest()
        {
            // Create SaveFileDialog 
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            // Set filter for file extension 
            dlg.Filter = "CSV files (*.csv)|*.csv";

            // Display SaveFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();

            // Request the export to the selected file 
            if (result == true)
            {
                // This page only passes the chosen path; writing the file is left to whatever
                // handles ExportUserChangesRequest.
                SendCancellableRequestMessages(new FdtList<DtmRequestMessage>
                                    {
                                        new ExportUserChangesRequest(GetInvokeId()){FileName = dlg.FileName}
                                    });
            }
        }

        /// <summary>
        /// Delay in milliseconds used whenever the timer is armed.
        /// </summary>
        private int _timerTick = 10000;

        private bool _pageLoaded;

        #region  Timer routines and timer event

        /// <summary>
        /// Event handler for timer event
        /// </summary>
        /// <param name="state">Unused timer state</param>
        private void CyclicTimerTick(object state)
        {
        }
        /// <summary>
        /// Re-arms the cyclic timer if the Page is still loaded.
        /// </summary>
        /// <param name="responseMessages">Response messages</param>
        private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
        {
            // Handles the responses first, then schedules the next shot only while the page is
            // loaded.
            DefaultMessageHandler(responseMessages);
            lock (_cyclicReadTimer)
            {
                if (_pageLoaded)
                {
                    _cyclicReadTimer.Change(_timerTick, System.Threading.Timeout.Infinite);
                }
            }
        }

        private void HandleExecuteCommandResponse(CyraRel.HartDevice.Dtm.Shared.DtmUiMessage.ExecuteCommandResponse executeCommandResponse)
        {
        }
        #endregion

        /// <summary>
        /// Records are appended in the order they arrive. If adding one throws, the error is
        /// logged, the records before it stay in the list, and the spinner stays visible.
        /// base.ProcessMessage runs either way.
        /// </summary>
        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            try
            {
                if (dtmResponseMessage is GetUserLogsResponse)
                {
                    var response = dtmResponseMessage as CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsResponse;
                    foreach (var record in response.NewRecords)
                    {
                        ParameterChangesControlVM.AddParameterLog(record);
                    }
                    this.SpinningWheelVisibility = Visibility.Collapsed;
                }
            }
            catch (Exception e)
            {
                LogException("ProcessMessages", e);
            }
            base.ProcessMessage(dtmResponseMessage);
        }
    }
}
