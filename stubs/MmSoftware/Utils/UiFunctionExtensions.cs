// Stand-in for the DTM framework (MmSoftware.DtmManager.Utils): runs a step of a user interface function on the
// thread of its control.
using System;
using System.Windows.Threading;
using MmSoftware.DtmManager.Gui;

namespace MmSoftware.DtmManager.Utils
{
    public static class UiFunctionExtensions
    {
        /// <summary>Runs <paramref name="action"/> (given <paramref name="name"/>) on the dispatcher of the function's
        /// control, or at once when there is no control yet or the caller is on its thread.</summary>
        public static void RunOnUiThread(this UiFunctionBase uiFunction, Action<object> action, string name)
        {
            if (uiFunction.Control is DispatcherObject control && !control.CheckAccess())
            {
                control.Dispatcher.Invoke(action, name);
            }
            else
            {
                action(name);
            }
        }
    }
}
