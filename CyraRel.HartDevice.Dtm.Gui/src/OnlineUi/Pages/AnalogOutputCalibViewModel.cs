/*
 * Drives the analog output calibration page: text boxes for the lower and upper current trim
 * points and the loop current, plus commands that open the loop test and trim dialogs. On load the
 * boxes are filled from the cache and a one-shot thread-pool timer is armed. Each tick reads the
 * boxes from the device, and the response handler arms the timer again, so reads never overlap and
 * stop once the page is unloaded. Offline data updates refill the boxes from the cache.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows;

using CyraRel.HartDevice.Dtm.Gui.OnlineUi;
using CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages;
using CyraRel.HartUniversal.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using CyraRel.HartDevice.Dtm.Gui.OnlineUi;
using MpcParameterIds = CyraRel.MpcSpecific.Dtm.ParameterIds;

using MmSoftware.DtmManager.Gui.ViewModel;

using Fdt;
using Fdt.Dtm;

using MmSoftware.DtmManager.ParameterExposure;
using CyraRel.SharedLib.Dtm;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public class AnalogOutputCalibViewModel : PageViewModel
    {

        /// <summary>
        /// Created without a due time, so it does not fire until PageControlLoaded arms it; it is
        /// also the lock object that guards _pageLoaded and every re-arm.
        /// </summary>
        private readonly Timer _cyclicReadTimer;
        private bool _pageLoaded;

        /// <summary>
        /// Delay in milliseconds from the end of one device read to the start of the next, here
        /// 2000 ms.
        /// </summary>
        private int _timerTick = 2 * 1000;

        public AnalogOutputCalibViewModel()
        {
            _cyclicReadTimer = new Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            DtmUiViewModel.GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.Cache);
            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                // A period of -1 makes the timer fire only once; polling goes on because
                // CyclicReadMessageHandler arms it again after each read.
                _cyclicReadTimer.Change(_timerTick, -1);
            }
            // The commands are built anew on every load, after polling has already been started.
            LoopTestCommand = new CommandHandler(LoopTest,true);
            DA_TrimCommand = new CommandHandler(DA_Trim, true);
           

        }

        /// <summary>
        /// Opens the loop test dialog and hands it the loop current and fixed current parameter
        /// ids.
        /// </summary>
        void LoopTest()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("LoopTest", new List<string>() { ParameterIds.PrimaryVariableLoopCurrentId ,ParameterIds.FixedCurrentId});
        }
        void DA_Trim()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("DA_Trim", new List<string>() { });
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
            lock (_cyclicReadTimer)
            {
                // Clearing the flag under the lock stops the next response handler from re-arming
                // the timer, so at most the read already in flight finishes after unload.
                _pageLoaded = false;
                _cyclicReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(MpcParameterIds.CurrentLowerTrimPointId));
            ControlData.Add(new TextBoxControlViewModel(MpcParameterIds.CurrentUpperTrimPointId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableLoopCurrentId));
        }

        #region Data/Control properties
       

        public CommandHandler LoopTestCommand { get;set; }
        public CommandHandler DA_TrimCommand { get; set; }
        
        public TextBoxControlViewModel LowerCurrentTrimPoint
        {
            get { return GetControlById<TextBoxControlViewModel>(MpcParameterIds.CurrentLowerTrimPointId); }
        }

        public TextBoxControlViewModel UpperCurrentTrimPoint
        {
            get { return GetControlById<TextBoxControlViewModel>(MpcParameterIds.CurrentUpperTrimPointId); }
        }

        public TextBoxControlViewModel PrimaryVariableLoopCurrent
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.PrimaryVariableLoopCurrentId); }
        }
        
        #endregion

        #region Reading values

        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread.
        /// </summary>
        private void CyclicTimerTick(object state)
        {
            try
            {
                // Only controls that are parameter controls with Refreshing set are read; the
                // responses go to CyclicReadMessageHandler.
                RefreshControlData(DataSource.Device, CancellableUiRequest.NotCancellable,
                    model => (model as ParameterControlViewModel) != null && ((ParameterControlViewModel) model).Refreshing,
                    CyclicReadMessageHandler);
            }
            catch
            {
                lock (_cyclicReadTimer)
                {
                    if (_pageLoaded)
                    {
                        _cyclicReadTimer.Change(_timerTick, -1);
                    }
                }
            }
        }

        private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
        {
            DefaultMessageHandler(responseMessages);
            lock (_cyclicReadTimer)
            {
                if (_pageLoaded)
                {
                    // Arming the timer only after the response is handled means the next read
                    // starts 2000 ms after this one ends, never during it.
                    _cyclicReadTimer.Change(_timerTick, -1);
                }
            }
        }

        #endregion

        #region Event handling

        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (DtmEventMessage eventMessage in eventMessages)
            {
                // Each offline update message in the batch triggers its own cache refresh.
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.Cache);
                }
            }
        }

        #endregion
    }
}
