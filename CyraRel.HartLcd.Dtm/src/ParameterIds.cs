namespace CyraRel.HartLcd.Dtm
{
	/// <summary>
	/// Holds all parameter ids of this DTM.
	/// </summary>
	public static class ParameterIds
	{
		/// <summary>Element resource display and control</summary>
		public static string LcdLocalControlId = "LcdLocalControl";

		/// <summary>Element resource configuration</summary>
		public static string LcdMeterConfigurationId = "LcdMeterConfiguration";

		/// <summary>Element resource configuration - LCD display inversion.</summary>
		public static string LcdMeterInversionModeId = "LcdMeterInversionMode";

		/// <summary>Element resource configuration - LCD display rotation</summary>
		public static string LcdMeterRotationModeId = "LcdMeterRotationMode";

		/// <summary>Element operating mode - Test LCD</summary>
		public static string LcdMeterTestLCDModeId = "LcdMeterTestLCDMode";

		/// <summary>Element resource configuration - LCD liquid crystal voltage.</summary>
		public static string LcdMeterLCDBiasRatioModeId = "LcdMeteLCDBiasRatioMode";

		/// <summary>Element resource configuration - LCD display variable 1.</summary>
		public static string LcdMeterDisplayVariable1Id = "LcdMeterDisplayVariable1";

		/// <summary>Element resource configuration - LCD display variable 2.</summary>
		public static string LcdMeterDisplayVariable2Id = "LcdMeterDisplayVariable2";

		/// <summary>Element resource configuration - Enable/disable LCD display unit.</summary>
		public static string LcdMeterDisplayUnitId = "LcdMeterDisplayUnit";

		/// <summary>Element resource configuration - Configure LCD display read constant.</summary>
		public static string LcdMeterDisplayReadedConstId = "LcdMeterDisplayReadedConst";

		/// <summary>Element resource configuration - LCD display decimal point.</summary>
		public static string LcdMeterDisplayDecimalPointId = "LcdMeterDisplayDecimalPoint";

		/// <summary>Element device diagnostics - LCD display DAC offset compensation.</summary>
		public static string LcdMeterDispEBiasCntId = "LcdMeterDispEBiasCnt";

		/// <summary>Element resource user rearrange - User rearrange unit.</summary>
		public static string LcdUserUnitId = "LcdUserUnit";

		/// <summary>Element application data - User rearrange translation.</summary>
		public static string LcdRearrangeShiftId = "LcdRearrangeShift";

		/// <summary>Element application data - User rearrange magnification.</summary>
		public static string LcdRearrangeAmplId = "LcdRearrangeAmpl";
    }
}
