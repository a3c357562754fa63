/*
 * One result entry of a test: a name, a status text, and a comment table that the constructor
 * creates empty.
 */
using CyraRel.HartDevice.Dtm.Shared.SilTest;

namespace CyraRel.HartDevice.Dtm.Gui.SilTest
{
    public class SilTestResultModel : ISilTestResultModel
    {
        public SilTestResultModel()
        {
            CommentTable = new ResultCommentTable();
        }

        public string TestName { get; set; }
        public string ResultStatus { get; set; }
        public IResultCommentTable CommentTable { get; set; }
    }
}
