using CyraRel.HartUniversal.Dtm;

using MmSoftware.DtmManager.Parameter.Types;

using System.Collections.Generic;

namespace CyraRel.HartLcd.Dtm
{
	/// <summary>
	/// Provides a list of enums (integers) with associated values.
	/// Used to reduce dependence of enum values in hart params.
	/// </summary>
	public class ParametersEnumeration
	{
		#region Properties

		/// <summary>Element resource display and control</summary>
		public static List<EnumerationEntry> LcdLocalControlEntries { get; } = new List<EnumerationEntry>()
		{
			new EnumerationEntry(0, ExtensionBase.T("Enable")),
			new EnumerationEntry(1, ExtensionBase.T("Disable")),
		};

		/// <summary>Element resource configuration</summary>
		public static List<EnumerationEntry> LcdMeterConfigurationEntries { get; } = new List<EnumerationEntry>()
		{
			new EnumerationEntry(0, ExtensionBase.T("NotInstalled")),
			new EnumerationEntry(1, ExtensionBase.T("IntegralLCD")),
		};

		/// <summary>Element resource configuration - LCD display inversion.</summary>
		public static List<EnumerationEntry> LcdMeterInversionModeEntries { get; } = new List<EnumerationEntry>()
		{
            new EnumerationEntry(0, ExtensionBase.T("Normal")),
			new EnumerationEntry(1, ExtensionBase.T("Reverse")),
		};

		/// <summary>Element resource configuration - LCD display rotation</summary>
		public static List<EnumerationEntry> LcdMeterRotationModeEntries { get; } = new List<EnumerationEntry>()
		{
            new EnumerationEntry(0, ExtensionBase.T("Rotation")),
			new EnumerationEntry(1, ExtensionBase.T("Normal")),
		};

		/// <summary>Element operating mode - Test LCD</summary>
		public static List<EnumerationEntry> LcdMeterTestLCDModeEntries { get; } = new List<EnumerationEntry>()
		{
            new EnumerationEntry(0, ExtensionBase.T("NormalMode")),
			new EnumerationEntry(1, ExtensionBase.T("TestLCD")),
		};

		/// <summary>Element resource configuration - LCD liquid crystal voltage.</summary>
		public static List<EnumerationEntry> LcdMeterLCDBiasRatioModeEntries { get; } = new List<EnumerationEntry>()
		{
            new EnumerationEntry(0, ExtensionBase.T("LcdBiasRatio1_5")),
			new EnumerationEntry(1, ExtensionBase.T("LcdBiasRatio1_6")),
		};

		/// <summary>Element resource configuration - LCD display variable 1.</summary>
		public static List<EnumerationEntry> LcdMeterDisplayVariable1Entries { get; } = new List<EnumerationEntry>()
		{
			new EnumerationEntry(0, ExtensionBase.T("Current")),
			new EnumerationEntry(1, ExtensionBase.T("PercentOfRange")),
		};

		/// <summary>Element resource configuration - LCD display variable 2.</summary>
		public static List<EnumerationEntry> LcdMeterDisplayVariable2Entries { get; } = new List<EnumerationEntry>()
		{
			new EnumerationEntry(0, ExtensionBase.T("PrimaryValue")),
			new EnumerationEntry(2, ExtensionBase.T("UserRearrange")),
			new EnumerationEntry(1, ExtensionBase.T("HeadTemperature")),
			new EnumerationEntry(3, ExtensionBase.T("ElectronicTemperature")),
		};

		/// <summary>Element resource configuration - LCD display decimal point.</summary>
		public static List<EnumerationEntry> LcdMeterDisplayDecimalPointEntries { get; } = new List<EnumerationEntry>()
		{
			new EnumerationEntry(1, ExtensionBase.T("_XXXXX")),
			new EnumerationEntry(2, ExtensionBase.T("X_XXXX")),
			new EnumerationEntry(3, ExtensionBase.T("XX_XXX")),
			new EnumerationEntry(4, ExtensionBase.T("XXX_XX")),
			new EnumerationEntry(5, ExtensionBase.T("XXXX_X")),
			new EnumerationEntry(6, ExtensionBase.T("XXXXX_")),
		};

		#endregion
	}
}
