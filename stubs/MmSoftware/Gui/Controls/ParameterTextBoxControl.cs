// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.Controls): WPF text box bound to a parameter.
using System.Windows.Controls;

namespace MmSoftware.DtmManager.Gui.Controls
{
    public class ParameterTextBoxControl : TextBox
    {
    }
}
