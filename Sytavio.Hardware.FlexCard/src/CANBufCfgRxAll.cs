using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Configuration for the RxAll buffer
    /// </summary>
    public class CANBufCfgRxAll : CANBufCfg
    {
        /// <summary>
        ///     Constructor for CANBufCfgRxAll
        /// </summary>
        public CANBufCfgRxAll()
        {
            // Type and the RxAll back-reference let the serializer select the RxAll member of the
            // union.
            Type = CANBufCfgType.CANBufCfgTypeRxAll;
            RxAll = this;
        }

        /// <summary>
        ///     CAN RxAll buffer configuration. Used for deserializing.
        /// </summary>
        /// <param name="cfgInternal">The internal buffer configuration to convert.</param>
        internal CANBufCfgRxAll(CANBufCfgInternal cfgInternal)
        {
            Type = cfgInternal.Type;
            Condition = cfgInternal.UnionCanBufCfgInternal.RxAll.Condition;
            // The reserved fields are always reset to zero here and are not read from the hardware
            // structure.
            Reserved1 = 0;
            Reserved2 = 0;
        }

        /// <summary>
        ///     RxAll Buffer condition
        /// </summary>
        public uint Condition { get; set; }

        /// <summary>
        ///     Reserved
        /// </summary>
        public uint Reserved1 { get; set; }

        /// <summary>
        ///     Reserved
        /// </summary>
        public uint Reserved2 { get; set; }
    }
}
