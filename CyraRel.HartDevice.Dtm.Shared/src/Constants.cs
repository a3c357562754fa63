namespace CyraRel.HartDevice.Dtm.Shared
{
    using System;
    using MmSoftware.DtmManager.Gui;
    /// <summary>
    ///     A constants class.
    /// </summary>
    [ExecutableFunctionIdConstants]
    public class Constants
    {
        /// <summary>
        /// FDT protocol identifier compared against the protocol a channel offers; changing the
        /// value breaks protocol matching.
        /// </summary>
        public static readonly Guid HartBasicFskProtocolId = 
            new Guid("036d1498-387b-11d4-86e1-00e0987270b9");
        public static readonly Guid HartFskProtocolId = 
            new Guid("98503b8f-0ffb-4eb7-bb67-f4d6bd16db8d");
        /// <summary>
        /// Revision constants are not in numeric order; pick by name, not by position.
        /// </summary>
        public static readonly Revision Revision21 = new Revision(2, 1);
        public static readonly Revision Revision22 = new Revision(2, 2);
        public static readonly Revision Revision19 = new Revision(1, 9);
        public static readonly Revision Revision15 = new Revision(1, 5);
        public static readonly Revision Revision20 = new Revision(2, 0);
        public static readonly Revision Revision30 = new Revision(3, 0);
        public static readonly Revision Revision37 = new Revision(3, 7);
        public static readonly Revision Revision38 = new Revision(3, 8);

        /// <summary>
        ///     The hart rev 6
        /// </summary>
        public const int Hart6 = 6;

        /// <summary>
        ///     The hart rev 7
        /// </summary>
        public const int Hart7 = 7;

        /// <summary>
        /// Marked so the DTM manager can pick up this value as an executable function id; ids must
        /// stay unique across the class.
        /// </summary>
        [ExecutableFunctionId]
        public const int OfflineParameterUiFunctionId = 5;

        /// <summary>
        /// Must differ from the offline id, or both user interfaces would resolve to the same
        /// function.
        /// </summary>
        [ExecutableFunctionId]
        public const int OnlineParameterUiFunctionId = 6;
        
        /// <summary>
        ///     The MPC name of the device.
        /// </summary>
        public const string MpcDeviceName = "Mpc";

        /// <summary>
        ///     The MPC 3 name of the device.
        /// </summary>
        public const string Mpc3DeviceName = "Mpc3";

        /// <summary>
        ///     The MPC 5 name of the device.
        /// </summary>
        public const string Mpc5DeviceName = "Mpc5";

        /// <summary>
        ///     The MSP name of the device.
        /// </summary>
        public const string MspDeviceName = "Msp";

        /// <summary>
        ///     The MSP 1 name of the device.
        /// </summary>
        public const string Msp1DeviceName = "Msp1";

        /// <summary>
        ///     The MPT name of the device.
        /// </summary>
        public const string MptDeviceName = "Mpt";

        /// <summary>
        ///     The MPT 2 name of the device.
        /// </summary>
        public const string Mpt2DeviceName = "Mpt2";

        /// <summary>
        ///     The MPT 3 name of the device.
        /// </summary>
        public const string Mpt3DeviceName = "Mpt3";

        /// <summary>
        ///     The MPT 5 name of the device.
        /// </summary>
        public const string Mpt5DeviceName = "Mpt5";

        /// <summary>
        ///     The MPT 7 name of the device.
        /// </summary>
        public const string Mpt7DeviceName = "Mpt7";

        /// <summary>
        ///     The MPT 8 name of the device.
        /// </summary>
        public const string Mpt8DeviceName = "Mpt8";

        /// <summary>
        ///     The MPT 9 name of the device.
        /// </summary>
        public const string Mpt9DeviceName = "Mpt9";

        /// <summary>
        ///     The MPT 9 sil name of the device.
        /// </summary>
        public const string Mpt9SilDeviceName = "Mpt9Sil";

        /// <summary>
        ///     The MPT 10 name of the device.
        /// </summary>
        public const string Mpt10DeviceName = "Mpt10";

        /// <summary>
        ///     The MPT 10 sil name of the device.
        /// </summary>
        public const string Mpt10SilDeviceName = "Mpt10Sil";
    }
}
