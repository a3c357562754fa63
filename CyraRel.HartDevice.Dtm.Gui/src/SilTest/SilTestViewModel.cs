/*
 * Backs the test list screen by building one SilTestModel per given id, in the given order, and
 * carries the device type, range and serial number as plain settable text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CyraRel.HartDevice.Dtm.Shared.SilTest;
using CyraRel.SharedLib.Dtm;

namespace CyraRel.HartDevice.Dtm.Gui.SilTest
{
    public class SilTestViewModel : BindableBase, ISilTestViewModel
    {
        /// <summary>
        /// An empty sequence gives an empty list, and repeated ids give separate entries.
        /// </summary>
        public SilTestViewModel(IEnumerable<string> testIds)
        {
            Tests = new ObservableCollection<ISilTestModel>();
            foreach (var testId in testIds)
            {
                ISilTestModel silTest = new SilTestModel(testId);
                Tests.Add(silTest);
            }
        }

        public ObservableCollection<ISilTestModel> Tests { get; private set; }
        public string DeviceType { get; set; }
        public string DeviceRange { get; set; }
        public string DeviceSerialNumber { get; set; }
    }
}
