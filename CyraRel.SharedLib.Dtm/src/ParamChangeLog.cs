/*
 * Records one change to a device parameter: identifiers, time, old and new values, and error info.
 * The displayed strings raise change notifications. The parameter constructor stamps the
 * parameter's id and the current local time, and the caller fills in the rest.
 */
using System;
using MmSoftware.DtmManager.Parameter.Types;

namespace CyraRel.SharedLib.Dtm
{
    public class ParamChangeLog : BindableBase
    {
        public ParamChangeLog(IParameter parameter)
        {
            GenerateLog(parameter);
        }

        public ParamChangeLog()
        {

        }

        private void GenerateLog(IParameter parameter)
        {
            // Only the token is filled here. ParamId stays null until the caller sets it
            // separately.
            ParamIdToken = parameter.Id;
            Time = DateTime.Now;
        }

        public int Id { get; set; }
        public DateTime Time { get; set; }
        public string ErrorInfo
        {
            get { return _erorrInfo; }
            set { SetProperty(ref _erorrInfo, value); }
        }
        string _erorrInfo;
        public string ParamId
        {
            get { return _paramId; }
            set { SetProperty(ref _paramId, value); }
        }
        string _paramId;
        public string ErrorInfoToken { get; set; }
        public string NewValue
        {
            get { return _newValue; }
            set { SetProperty(ref _newValue, value); }
        }
        string _newValue;
        public string OldValue
        {
            get { return _oldValue; }
            set { SetProperty(ref _oldValue, value); }
        }
        string _oldValue;
        public string ParamIdToken { get; set; }
    }
}
