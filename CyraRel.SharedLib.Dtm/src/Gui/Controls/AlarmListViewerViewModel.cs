/*
 * Keeps the alarms of the online user interface: every alarm in Alarms, the newest ones (at most
 * Preferences.AlarmsCountForCloudView) in LastAlarms. Each alarm's text is translated from its
 * token, again on every culture change, and its close command takes it off LastAlarms.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Gui.ViewModel;

namespace CyraRel.SharedLib.Dtm.Gui.Controls
{
    public class AlarmListViewerViewModel
    {
        IDtmUiViewModel _dtmVM;

        public AlarmListViewerViewModel(IDtmUiViewModel dtmVM)
        {
            _dtmVM = dtmVM;
            _dtmVM.CurrentCultureChanged += (sender, e) =>
            {
                foreach (Alarm alarm in Alarms)
                {
                    Translate(alarm);
                }
            };
        }

        /// <summary>
        /// Every alarm added, newest first.
        /// </summary>
        public ObservableCollection<Alarm> Alarms { get; } = new ObservableCollection<Alarm>();

        /// <summary>
        /// The newest alarms not yet closed or cleared, newest first.
        /// </summary>
        public ObservableCollection<Alarm> LastAlarms { get; } = new ObservableCollection<Alarm>();

        public void AddAlarm(List<Alarm> alarms)
        {
            foreach (Alarm alarm in alarms)
            {
                Translate(alarm);
                alarm.CloseCommand = new CommandHandler<Alarm>(a => LastAlarms.Remove(a));
                Alarms.Insert(0, alarm);
                LastAlarms.Insert(0, alarm);
                while (LastAlarms.Count > Preferences.AlarmsCountForCloudView)
                {
                    LastAlarms.RemoveAt(LastAlarms.Count - 1);
                }
            }
        }

        private void Translate(Alarm alarm)
        {
            alarm.AlarmText = _dtmVM.TranslateToken(new ResourceToken("", alarm.AlarmToken));
        }
    }
}
