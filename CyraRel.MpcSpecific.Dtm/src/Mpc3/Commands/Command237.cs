/*
 * Declares the MPC3 form of HART read command 237. Its reply pairs a one-byte unit enumeration
 * with a 4-byte float, first for maximum working pressure, then maximum working temperature, then
 * minimum working temperature.
 */
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.MpcSpecific.Dtm.Mpc3.Commands
{
    public class Command237 : HartCommand
    {
        public Command237()
            : base(237, CommandType.Read)
        {
            var max_work_pressure_unit = new HartParameterCommandData(0, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.MaxWorkPressureUnitId);
            // A width of 8 * 4 = 32 bits gives the float bits 8 to 39, so the next unit byte
            // starts at bit 40. Each unit-plus-float pair takes 5 bytes, and the layout ends at
            // bit 120 (15 bytes).
            var max_work_pressure = new HartParameterCommandData(8, 8 * 4, HartCommandDataFormat.Float,
                ParameterIds.MaxWorkPressureId);
            var max_work_temperature_unit = new HartParameterCommandData(40, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.MaxWorkTemperatureUnitId);
            var max_work_temperature = new HartParameterCommandData(48, 8 * 4, HartCommandDataFormat.Float,
                ParameterIds.MaxWorkTemperatureId);
            var min_work_temperature_unit = new HartParameterCommandData(80, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.MinWorkTemperatureUnitId);
            var min_work_temperature = new HartParameterCommandData(88, 8 * 4, HartCommandDataFormat.Float,
                ParameterIds.MinWorkTemperatureId);

            ResponseData.Add(max_work_pressure_unit);
            ResponseData.Add(max_work_pressure);
            ResponseData.Add(max_work_temperature_unit);
            ResponseData.Add(max_work_temperature);
            ResponseData.Add(min_work_temperature_unit);
            ResponseData.Add(min_work_temperature);
        }
    }
}
