/*
 * Maps device status flag names to numeric levels in one static list shared by all callers. Two
 * flags map to level 3 and one maps to level 1.
 */
using System.Collections.Generic;

namespace CyraRel.SharedLib.Dtm
{
    public class FlagsConfig
    {
        public class FlagLevel{
            public string Flag { get; set; }
            public int Level { get; set; }
        }

        public static List<FlagLevel> FlagLevelCollection { get; } = new List<FlagLevel>(){new FlagLevel{Flag = "RAM_TEST_ERROR", Level = 3 }, new FlagLevel { Flag = "ANALOG_OUTPUT_SATURATED", Level = 3 }, new FlagLevel { Flag = "DeviceConfigurationLocked", Level = 1 } };
    }
}
