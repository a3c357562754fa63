/*
 * Modal dialog that shows a caption and wrapped instruction text, and is closed by its OK button
 * or the Enter key.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    /// <summary>
    /// Interaktionslogik für SensorUserDialog.xaml
    /// </summary>
    public partial class SensorUserDialog : Window
    {
        public SensorUserDialog()
        {
            this.InitializeComponent();
        }

        private void InstructionButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window and makes ShowDialog return true; this works only when the dialog
            // was opened with ShowDialog.
            this.DialogResult = true;
        }
    }
}
