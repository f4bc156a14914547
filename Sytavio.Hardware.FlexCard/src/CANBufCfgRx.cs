using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Configuration for Rx buffer
    /// </summary>
    public class CANBufCfgRx : CANBufCfg
    {
        /// <summary>
        ///     Constructor for CANBufCfgRx
        /// </summary>
        public CANBufCfgRx()
        {
            // Type and the Rx back-reference tell the serializer to fill the Rx member of the
            // union.
            Type = CANBufCfgType.CANBufCfgTypeRx;
            Rx = this;
        }

        /// <summary>
        ///     CAN Rx buffer configuration. Used for deserializing.
        /// </summary>
        /// <param name="cfgInternal">The internal buffer configuration to convert.</param>
        internal CANBufCfgRx(CANBufCfgInternal cfgInternal)
        {
            Type = cfgInternal.Type;
            Id = cfgInternal.UnionCanBufCfgInternal.Rx.ID;
            MaskId = cfgInternal.UnionCanBufCfgInternal.Rx.MaskID;
            // Bit 0 of Bf1 is the extended identifier flag.
            EnableIDExtended = (cfgInternal.UnionCanBufCfgInternal.Rx.Bf1 & 0x01) == 0x01;
            // Bit 1 of Bf1 is the mask enable flag; it is shifted down before being compared with
            // 1.
            EnableMask = (cfgInternal.UnionCanBufCfgInternal.Rx.Bf1 & 0x02) >> 1 == 0x01;
        }

        /// <summary>
        ///     Buffer ID.
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        ///     Mask ID.
        /// </summary>
        public uint MaskId { get; set; }

        /// <summary>
        ///     Enables the extended identifier
        /// </summary>
        public bool EnableIDExtended { get; set; }

        /// <summary>
        ///     Enables the mask
        /// </summary>
        public bool EnableMask { get; set; }
    }
}
