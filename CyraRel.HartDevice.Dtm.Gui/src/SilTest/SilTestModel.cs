/*
 * Holds the bindable state of one proof test: its name, whether it is running, whether it finished
 * and passed or failed, and its result tables. A single assignment to TestStatus marks the test
 * finished, so views bound to TestDoneVisibility, TestCompleted and TestFailed all change from
 * that one assignment.
 */
using System.Collections.Generic;
using CyraRel.HartDevice.Dtm.Shared.SilTest;
using System.Windows;

namespace CyraRel.HartDevice.Dtm.Gui.SilTest
{
    public class SilTestModel : SharedLib.Dtm.BindableBase, ISilTestModel
    {
        private bool _testStatus;
        private Visibility _testDoneVisibilit = Visibility.Collapsed;
        private Visibility _inProgress = Visibility.Collapsed;
        private string _testName;
        private bool _testCompleted;
        private bool _testFailed;

        /// <summary>
        /// The result list starts empty and DefaultEmptyResult has an empty comment table, so
        /// bindings never meet a null collection.
        /// </summary>
        public SilTestModel(string testName)
        {
            TestName = testName;
            ResultTables = new List<ISilTestResultModel>();
            DefaultEmptyResult = new SilTestResultModel();
        }

        public bool TestStatus
        {
            get => _testStatus;
            // Any assignment, true or false, counts as finishing the test. TestFailed is computed
            // after TestCompleted is set, so true gives completed and passed, and false gives
            // completed and failed.
            set
            {
                SetProperty(ref _testStatus, value);
                TestDoneVisibility = Visibility.Visible;
                TestCompleted = true;
                TestFailed = TestCompleted && !TestStatus;
            }
        }

        public Visibility TestDoneVisibility
        {
            get => _testDoneVisibilit;
            set => SetProperty(ref _testDoneVisibilit, value);
        }

        public Visibility InProgress
        {
            get => _inProgress;
            set => SetProperty(ref _inProgress, value);
        }

        public bool TestCompleted
        {
            get => _testCompleted;
            set => SetProperty(ref _testCompleted, value);
        }

        public string TestName
        {
            get => _testName;
            set => SetProperty(ref _testName, value);
        }

        public List<ISilTestResultModel> ResultTables { get; set; }
        public ISilTestResultModel DefaultEmptyResult { get; set; }

        public bool TestFailed
        {
            get => _testFailed;
            set => SetProperty(ref _testFailed, value);
        }
    }
}
