/*
 * Eight flags in the low byte, 0x1 to 0x80, on the default int base; DeviceConfigurationLocked is
 * the top bit.
 */
namespace CyraRel.MspSpecific.Dtm.Msp.Flags
{
    [System.Flags]
    public enum StandardizedStatus0
    {
        DeviceVariableSimulationActive = 0x1,
        NonVolatileMemoryDefect = 0x2,
        VolatileMemoryDefect = 0x4,
        WatchdogResetExecuted = 0x8,
        PowerSupplyConditionsOutofRange = 0x10,
        EnvironmentalConditionsOutofRange = 0x20,
        ElectronicDefect = 0x40,
        DeviceConfigurationLocked = 0x80,
    }
}
