// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): the frame's user interface services.
// Its signature names WPF types, so it loads only where WPF runs.
using System.Windows;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public interface IFrameUi
    {
        MessageBoxResult ShowMessageBox(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon);
    }
}
