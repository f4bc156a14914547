using Sytavio.Hardware.FlexCard.Native;
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Configuration for a remote receive buffer.
    /// </summary>
    public class CANBufCfgRemoteRx : CANBufCfg
    {
        /// <summary>
        ///     Constructor for CANBufCfgRemoteRx
        /// </summary>
        public CANBufCfgRemoteRx()
        {
            // Setting Type together with the RemoteRx reference lets the serializer choose the
            // union member that this object fills.
            Type = CANBufCfgType.CANBufCfgTypeRemoteRx;
            // The base configuration points back at this object, so the same instance is read when
            // it is converted to its internal form.
            RemoteRx = this;
        }

        /// <summary>
        ///     Remote RX CAN buffer configuration. Used for deserializing.
        /// </summary>
        /// <param name="intern">The internal buffer configuration to convert.</param>
        internal CANBufCfgRemoteRx(CANBufCfgInternal intern)
        {
            // The buffer type is taken from the structure instead of being fixed, so the object
            // reports exactly what the hardware returned.
            Type = intern.Type;
            Id = intern.UnionCanBufCfgInternal.RemoteRx.ID;
            // The DLC uses bits 0 to 3 of the bitfield, which gives a range of 0 to 15; the flags
            // follow in bits 4, 5 and 6.
            DLC = Bitfield.GetValue(intern.UnionCanBufCfgInternal.RemoteRx.Bf, 0, 4);
            EnableIDExtended = Bitfield.GetValue(intern.UnionCanBufCfgInternal.RemoteRx.Bf, 4);
            EnableTxAcknowledge = Bitfield.GetValue(intern.UnionCanBufCfgInternal.RemoteRx.Bf, 5);
            EnableTxRequest = Bitfield.GetValue(intern.UnionCanBufCfgInternal.RemoteRx.Bf, 6);
        }

        /// <summary>
        ///     The ID to use for the remote RX buffer
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        ///     The Data length coded, DLC, to be copied to the remote rx buffer
        /// </summary>
        public uint DLC { get; set; }

        /// <summary>
        ///     Enables the extended identifier
        /// </summary>
        public bool EnableIDExtended { get; set; }

        /// <summary>
        ///     A message is accepted only if it is successfully transmitted.
        ///     If this bit is set to true, the message stored in this buffer is only transmitted when the "Tx Acknowledge" field
        ///     corresponding to this buffer is also true
        /// </summary>
        public bool EnableTxAcknowledge { get; set; }

        /// <summary>
        ///     If this bit is true; the message is stored and transmitted
        /// </summary>
        public bool EnableTxRequest { get; set; }

        /// <summary>
        ///     Reserved
        /// </summary>
        public uint Reserved { get; set; }
    }
}
