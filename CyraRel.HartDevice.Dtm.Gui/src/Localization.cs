/*
 * Names the GUI text resources under the class name the wizard scenarios use for their keys; the
 * keys and texts are those of TextResources.
 */
using CyraRel.HartDevice.Dtm.Gui.Resources;

namespace CyraRel.HartDevice.Dtm.Gui
{
    internal class Localization : TextResources
    {
    }
}
