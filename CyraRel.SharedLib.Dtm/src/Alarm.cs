/*
 * Holds one alarm entry for display: id, level, time and text, plus font weight and transparency
 * that raise change notifications through the base class's SetProperty, and a close command typed
 * to the alarm. New alarms start bold.
 */
using System;

namespace CyraRel.SharedLib.Dtm
{
    public class Alarm : BindableBase
    {
        public Alarm()
        {
            // Exposes the instance itself as a property, so bindings can reach the whole alarm
            // object through a property path.
            AlarmReference = this;
            FontWeight = "Bold";
        }
        public Alarm AlarmReference { get; private set; }

        public string Id { get; set; }
        public string AlarmLevel { get; set; }
        public DateTime Time { get; set; }
        public bool FadeOut { get; set; }
        public string AlarmText
        {
            get { return _alarmText; }
            set { SetProperty(ref _alarmText, value); }
        }
        string _alarmText;
        public string FontWeight
        {
            get { return _fontWeight; }
            set { SetProperty(ref _fontWeight, value); }
        }
        string _fontWeight;
        public double Transparency
        {
            get { return _transparency; }
            set { SetProperty(ref _transparency, value); }
        }
        double _transparency;

        public string AlarmToken { get; set; }
        public string DescriptionToken { get; set; }
        public CommandHandler<Alarm> CloseCommand { get; set; }
    }
}
