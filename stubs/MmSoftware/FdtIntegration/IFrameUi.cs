// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): the frame's user interface services. The
// buttons and icon are the WPF message box enumerations the DTM passes; they are taken as Enum so that a frame
// without WPF (the console frame) can show the message box.
using System;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public interface IFrameUi
    {
        void ShowMessageBox(string messageText, string caption, Enum button, Enum icon);
    }
}
