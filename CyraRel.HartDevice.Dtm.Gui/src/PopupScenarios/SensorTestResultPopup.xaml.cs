/*
 * Result view whose public title and table text blocks are filled by calling code after
 * construction.
 */
using System.Windows.Controls;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
  ///<summary>
  /// Interaction logic for SensorTestResultPopup.xaml
  ///</summary>
  public partial class SensorTestResultPopup : UserControl
  {
    public SensorTestResultPopup()
    {
      // Assigns the named text blocks, which stay null until this runs.
      this.InitializeComponent();
    }
  }
}
