/*
 * Backs the MPT sensor trim page: the primary variable and the loop current, read from the device
 * when the page loads and again after an offline data update, and one command per sensor input
 * that opens the sensor trim wizard (SetSensorTrim, MPT commands 220 to 223). The wizard takes the
 * input from its second parameter id: an id of input 2 contains "2", one of input 1 does not.
 */
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using CyraRel.MptSpecific.Dtm;
using CyraRel.SharedLib.Dtm;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public class MptSensorTrimViewModel : PageViewModel
    {
        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.Device);
            SensorTrimInput1Command = new CommandHandler(() => SensorTrim(ParameterIds.SensorLowerTrimPointInput1Id, ParameterIds.SensorUpperTrimPointInput1Id), true);
            SensorTrimInput2Command = new CommandHandler(() => SensorTrim(ParameterIds.SensorLowerTrimPointInput2Id, ParameterIds.SensorUpperTrimPointInput2Id), true);
        }

        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.PrimaryVariableId, TextBoxType.Float));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.PrimaryVariableLoopCurrentId, TextBoxType.Float));
        }

        public CommandHandler SensorTrimInput1Command { get; set; }
        public CommandHandler SensorTrimInput2Command { get; set; }

        public TextBoxControlViewModel PrimaryVariable =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.PrimaryVariableId);

        public TextBoxControlViewModel PrimaryVariableLoopCurrent =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.PrimaryVariableLoopCurrentId);

        /// <summary>
        /// The wizard shows the live PV (its unit is the unit sent with the trim point) and picks
        /// the input from the lower trim point id.
        /// </summary>
        private void SensorTrim(string lowerTrimPointId, string upperTrimPointId)
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("SetSensorTrim",
                new List<string> { HartUniversal.Dtm.ParameterIds.PrimaryVariableId, lowerTrimPointId, upperTrimPointId });
        }

        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (DtmEventMessage eventMessage in eventMessages)
            {
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.Device);
                }
            }
        }
    }
}
