/*
 * Adds no behaviour of its own and reuses ParameterTextBoxControl under another type name.
 */
using System.Windows;
using System.Windows.Controls;
using MmSoftware.DtmManager.Parameter.Types;
using MmSoftware.DtmManager.Gui.Controls;

namespace CyraRel.SharedLib.Dtm.Gui.Controls
{
    public class ParameterDatePickerControl : ParameterTextBoxControl
    {
    }
}
