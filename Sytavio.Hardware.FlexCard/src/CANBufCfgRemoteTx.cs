using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Configuration for a remote transmit buffer
    /// </summary>
    public class CANBufCfgRemoteTx : CANBufCfg
    {
        /// <summary>
        ///     Constructor for Remote Tx can buffer configuration.
        /// </summary>
        public CANBufCfgRemoteTx()
        {
            // The payload is always eight bytes, matching the eight separate data fields of the
            // internal remote Tx structure.
            Data = new byte[8];
            // Type and the RemoteTx back-reference must match, because the internal conversion
            // selects the union member from them.
            Type = CANBufCfgType.CANBufCfgTypeRemoteTx;
            RemoteTx = this;
        }

        /// <summary>
        ///     Remote Tx CAN buffer configuration. Used for deserializing.
        /// </summary>
        /// <param name="intern">The internal buffer configuration to convert.</param>
        internal CANBufCfgRemoteTx(CANBufCfgInternal intern)
        {
            // Data is allocated before the copy so that all eight slots exist; the internal
            // structure stores them as the separate fields Data1 to Data8.
            Data = new byte[8];
            Type = intern.Type;
            Id = intern.UnionCanBufCfgInternal.RemoteTx.ID;
            Data[0] = intern.UnionCanBufCfgInternal.RemoteTx.Data1;
            Data[1] = intern.UnionCanBufCfgInternal.RemoteTx.Data2;
            Data[2] = intern.UnionCanBufCfgInternal.RemoteTx.Data3;
            Data[3] = intern.UnionCanBufCfgInternal.RemoteTx.Data4;
            Data[4] = intern.UnionCanBufCfgInternal.RemoteTx.Data5;
            Data[5] = intern.UnionCanBufCfgInternal.RemoteTx.Data6;
            Data[6] = intern.UnionCanBufCfgInternal.RemoteTx.Data7;
            Data[7] = intern.UnionCanBufCfgInternal.RemoteTx.Data8;
            // The bit layout has DLC in bits 0 to 3, then extended ID, Tx acknowledge, Tx request,
            // auto response and NewData in bits 4 to 8.
            DLC = Bitfield.GetValue(intern.UnionCanBufCfgInternal.RemoteTx.Bf, 0, 4);
            EnableIDExtended = Bitfield.GetValue(intern.UnionCanBufCfgInternal.RemoteTx.Bf, 4);
            EnableTxAcknowledge = Bitfield.GetValue(intern.UnionCanBufCfgInternal.RemoteTx.Bf, 5);
            EnableTxRequest = Bitfield.GetValue(intern.UnionCanBufCfgInternal.RemoteTx.Bf, 6);
            EnableAutoResponse = Bitfield.GetValue(intern.UnionCanBufCfgInternal.RemoteTx.Bf, 7);
            NewData = Bitfield.GetValue(intern.UnionCanBufCfgInternal.RemoteTx.Bf, 8);
        }

        /// <summary>
        ///     The ID to use for the remote Tx buffer
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        ///     The data message for the buffer
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        ///     The Data length coded, DLC, to be copied to the remote tx buffer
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
        ///     Immediately after the acceptance filtering, a remote frame received on this node is stored in this buffer and
        ///     immediately followed by the transmission of the message stored in this buffer.
        /// </summary>
        public bool EnableAutoResponse { get; set; }

        /// <summary>
        ///     If this bit is true; A new frame to be transmitted in transmit mode
        /// </summary>
        public bool NewData { get; set; }
    }
}
