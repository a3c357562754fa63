/*
 * Runs the SIL proof test page of the MPT SAFETY types (the MptSilProofTest view) like the MPC
 * page it derives from: the same test-state model registered with the DTM, preparation window,
 * D/A trim and report, with the MPT tests in place of the pressure ones. Each test id is also the
 * name of the wizard popup that runs it and the test name its status update carries, so the
 * result lands on the matching entry of the model.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using System.Collections.Generic;
    using CyraRel.SharedLib.Dtm;

    public class MptSilProofTestViewModel : SilProofTestViewModel
    {
        public MptSilProofTestViewModel()
        {
            // Set before CustomInitialize builds the model from them; preparation at 0 and the
            // report at 5, as on the MPC page.
            TestIds = new[]
                {
                    "ReadInfoVerifyConn",
                    "MptAOLoopTest",
                    "MptTemperatureTest",
                    "MptAlarmModulesTest",
                    "SensorDisconnectTest",
                    "GenerateSilReport"
                };
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            MptTemperatureTestCommand = new CommandHandler(() => OpenTest(TestIds[2]), true);
            MptAlarmModulesTestCommand = new CommandHandler(() => OpenTest(TestIds[3]), true);
            SensorDisconnectTestCommand = new CommandHandler(() => OpenTest(TestIds[4]), true);
        }

        public CommandHandler MptTemperatureTestCommand { get; set; }

        public CommandHandler MptAlarmModulesTestCommand { get; set; }

        public CommandHandler SensorDisconnectTestCommand { get; set; }

        /// <summary>
        /// The MPT test popups read no parameters, so the list is empty.
        /// </summary>
        private void OpenTest(string testId)
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup(testId, new List<string>());
        }
    }
}
