/*
 * Declares the MPC5 form of HART read command 237. Its reply has four pairs, each a one-byte unit
 * enumeration followed by a 4-byte float: maximum and minimum working pressure, then minimum and
 * maximum working temperature.
 */
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.MpcSpecific.Dtm.Mpc5.Commands
{
    public class Command237 : HartCommand
    {
        public Command237()
            : base(237, CommandType.Read)
        {
            var max_work_pressure_unit = new HartParameterCommandData(0, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.MaxWorkPressureUnitId);
            // A width of 8 * 4 = 32 bits makes each unit-plus-float pair 40 bits long. The pairs
            // start at bits 0, 40, 80 and 120, and the layout ends at bit 160, or 20 bytes.
            var max_work_pressure = new HartParameterCommandData(8, 8 * 4, HartCommandDataFormat.Float,
                ParameterIds.MaxWorkPressureId);
            var min_work_pressure_unit = new HartParameterCommandData(40, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.MinWorkPressureUnitId);
            var min_work_pressure = new HartParameterCommandData(48, 8 * 4, HartCommandDataFormat.Float,
                ParameterIds.MinWorkPressureId);
            var min_work_temperature_unit = new HartParameterCommandData(80, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.MinWorkTemperatureUnitId);
            var min_work_temperature = new HartParameterCommandData(88, 8 * 4, HartCommandDataFormat.Float,
                ParameterIds.MinWorkTemperatureId);
            var max_work_temperature_unit = new HartParameterCommandData(120, 8, HartCommandDataFormat.Enumeration,
                ParameterIds.MaxWorkTemperatureUnitId);
            var max_work_temperature = new HartParameterCommandData(128, 8 * 4, HartCommandDataFormat.Float,
                ParameterIds.MaxWorkTemperatureId);

            // The add order differs from the offset order: the maximum temperature pair at bits
            // 120 and 128 goes in before the minimum temperature pair at 80 and 88. Each entry
            // carries its own offset.
            ResponseData.Add(max_work_pressure_unit);
            ResponseData.Add(max_work_pressure);
            ResponseData.Add(min_work_pressure_unit);
            ResponseData.Add(min_work_pressure);
            ResponseData.Add(max_work_temperature_unit);
            ResponseData.Add(max_work_temperature);
            ResponseData.Add(min_work_temperature_unit);
            ResponseData.Add(min_work_temperature);
        }
    }
}
