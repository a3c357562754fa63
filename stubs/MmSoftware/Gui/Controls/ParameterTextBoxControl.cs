// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.Controls): WPF text box bound to a parameter: its
// DataContext is a text box control view model, whose Value it shows and edits.
using System.Windows.Controls;
using System.Windows.Data;

namespace MmSoftware.DtmManager.Gui.Controls
{
    public class ParameterTextBoxControl : TextBox
    {
        public ParameterTextBoxControl()
        {
            this.SetBinding(TextProperty, new Binding("Value") { Mode = BindingMode.TwoWay });
        }
    }
}
