/*
 * Ids of the dynamic variables in chart data (MeasureModel.Id): primary, secondary and third.
 */
namespace CyraRel.SharedLib.Dtm
{
    public enum PvMapping
    {
        PrimaryVariable,
        SecondaryVariable,
        ThirdVariable
    }
}
