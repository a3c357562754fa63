// Stand-in for the FDT common components (Fdt.Dtm.Ui): which data set a user interface of the DTM shows.
namespace Fdt.Dtm.Ui
{
    public enum DataSource
    {
        OfflineElectronics
    }
}
