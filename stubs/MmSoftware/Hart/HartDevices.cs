// Stand-in for the DTM framework (MmSoftware.Hart.HartDevices): codes of the MPT transmitters' input settings.
// The values are those that the DTM's own code relies on: ranges 0/1 are millivolt (temperature) ranges and the
// resistance ranges are 0x80/0x81 as signed bytes; sensor connections 3/4 are the two-channel ones; virtual CJC
// types 3, 4, 5 and 7 are the two-channel variants of 0, 1, 2 and 6. Other codes are numbered in list order.
namespace MmSoftware.Hart.HartDevices
{
    public enum MPTTransmitterTypes : sbyte
    {
        TC_MV_LIN = 0,
        TC_MV = 1,
        TC_ZERO_LIN = 2,
        TC_ZERO = 3,
        TC_OHM = -128,
        TC_OHM_LIN = -127,

        TC_2_WIRES = 0,
        TC_3_WIRES = 1,
        TC_4_WIRES = 2,
        TC_2X2_WIRES = 3,
        TC_2X3_WIRES = 4,

        TC_NO_CJC = 0,
        TC_INTERNAL_REMOTE_CJC = 1,
        TC_USER_VALUE_CJC = 2,
        TCX2_NO_CJC = 3,
        TCX2_INTERNAL_REMOTE_CJC = 4,
        TCX2_INTERNAL_CJC = 4,
        TCX2_USER_VALUE_CJC = 5,
        TC_REMOTE_CJC = 6,
        TCX2_REMOTE_CJC = 7,
        Mpt910_NO_CJC = 0,
        Mpt910_INTERNAL_CJC = 1,
        Mpt910_USER_VALUE_CJC = 2,
        Mpt910_REMOTE_CJC = 3,
    }

    public enum MPTSensorTypes
    {
        TC_OHM = 0,
        TC_MV = 1,
        MPTSensor_NONE = 0,
        MPTSensor_USER = 1,
        RTD_PT10_3850 = 2,
        RTD_PT10_3916 = 3,
        RTD_PT10_391 = 4,
        RTD_PT50_3850 = 5,
        RTD_PT50_3916 = 6,
        RTD_PT50_391 = 7,
        RTD_PT100_3850 = 8,
        RTD_PT100_3916 = 9,
        RTD_PT100_391 = 10,
        RTD_PT200_3850 = 11,
        RTD_PT500_3850 = 12,
        RTD_PT500_391 = 13,
        RTD_PT1000_3850 = 14,
        RTD_PT98_3923 = 15,
        RTD_NI100 = 16,
        RTD_NI100_617G = 17,
        RTD_CU50_426G = 18,
        RTD_CU50_428 = 19,
        RTD_CU100 = 20,
        RTD_CU100_426G = 21,
        RTD_CU100_428 = 22,
        TC_B = 23,
        TC_C = 24,
        TC_D = 25,
        TC_E = 26,
        TC_G = 27,
        TC_J = 28,
        TC_K = 29,
        TC_N = 30,
        TC_R = 31,
        TC_S = 32,
        TC_T = 33,
        TC_L = 34,
        TC_Lgost = 35,
        TC_U = 36,
        TC_W5_26 = 37,
        TC_Ir_Ir40 = 38,
        TC_PLATINEL = 39,
        TC_NiMo = 40,
    }

    public enum MPTMeasureTypes
    {
        MEASURE_SV1 = 0,
        MEASURE_SV2 = 1,
        MEASURE_SV1_MINUS_SV2 = 2,
        MEASURE_SV2_MINUS_SV1 = 3,
        MEASURE_AVERAGE = 4,
        MEASURE_AVERAGE_IF_BOTH_VALID = 5,
        MEASURE_MIN = 6,
        MEASURE_MAX = 7,
    }
}

namespace MmSoftware.Hart.HartDevices.UniversalCmd
{
    public enum SensorPVModeEnum
    {
        NOT_ADAPT_RANGE = 0,
        ADAPT_RANGE = 1,
    }

    public enum AlarmCurrentSelection
    {
        AlarmFixed = 0,
        SaturationFixed = 1,
        CustomFixed = 2,
        Hold = 3,
    }
}
