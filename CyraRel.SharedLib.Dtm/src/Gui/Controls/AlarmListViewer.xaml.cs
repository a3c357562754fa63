namespace CyraRel.SharedLib.Dtm.Gui.Controls;

/// <summary>
/// Interaction logic for AlarmListViewer.xaml
/// </summary>
public partial class AlarmListViewer
{
    public AlarmListViewer()
    {
        InitializeComponent();
    }
}
