/*
 * A comment table is a header text plus rows of left and right cell text, and Rows starts as an
 * empty list. ResultRow is a value type holding one row's two cells.
 */
using System.Collections.Generic;
using CyraRel.HartDevice.Dtm.Shared.SilTest;

namespace CyraRel.HartDevice.Dtm.Gui.SilTest
{
    public class ResultCommentTable : IResultCommentTable
    {
        public ResultCommentTable()
        {
            Rows = new List<IResultRow>();
        }

        public string CommentHeader { get; set; }
        public List<IResultRow> Rows { get; set; }
    }

    public struct ResultRow : IResultRow
    {
        public string ColumnLeft { get; set; }
        public string ColumnRight { get; set; }
    }
}
