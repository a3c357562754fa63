/*
 * Defines the contracts shared by SIL test views. A view model lists tests along with device
 * identity strings, and each test carries WPF visibility values, status flags and result tables.
 * Each result holds a comment table made of two-column rows.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace CyraRel.HartDevice.Dtm.Shared.SilTest
{
    public interface ISilTestViewModel
    {
        /// <summary>
        /// The property is getter only, so the implementer owns the collection instance, and
        /// changes reach bound views through ObservableCollection's add and remove notifications.
        /// </summary>
        ObservableCollection<ISilTestModel> Tests
        {
            get;
        }

        string DeviceType { get; set; }
        string DeviceRange { get; set; }
        string DeviceSerialNumber { get; set; }
    }

    public interface ISilTestModel
    {
        bool TestStatus { get; set; }

        Visibility TestDoneVisibility { get; set; }
        Visibility InProgress { get; set; }

        bool TestCompleted { get; set; }

        bool TestFailed { get; set; }
        string TestName { get; set; }

        List<ISilTestResultModel> ResultTables
        {
            get;
            set;
        }

        ISilTestResultModel DefaultEmptyResult { get; set; }
    }

    public interface ISilTestResultModel
    {
        string TestName
        {
            get;
            set;
        }
        string ResultStatus
        {
            get;
            set;
        }
        IResultCommentTable CommentTable
        {
            get;
            set;
        }
    }

    public interface IResultCommentTable
    {
        string CommentHeader { get; set; }
        List<IResultRow> Rows { get; set; }
    }

    public interface IResultRow
    {
        string ColumnLeft { get; set; }
        string ColumnRight { get; set; }
    }
}
