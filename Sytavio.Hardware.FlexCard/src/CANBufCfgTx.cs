using Sytavio.Hardware.FlexCard.Native;
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Configuration for the Tx buffer.
    /// </summary>
    public class CANBufCfgTx : CANBufCfg
    {
        /// <summary>
        ///     Constructor for the CANBufCfgTx class.
        /// </summary>
        public CANBufCfgTx()
        {
            // The payload is fixed at eight bytes to match the eight data fields of the internal
            // Tx structure.
            Data = new byte[8];
            // Type and the Tx back-reference decide which union member is serialized.
            Type = CANBufCfgType.CANBufCfgTypeTx;
            Tx = this;
        }

        /// <summary>
        ///     CAN Tx buffer configuration. Used for deserializing.
        /// </summary>
        /// <param name="intern">The internal buffer configuration to convert.</param>
        internal CANBufCfgTx(CANBufCfgInternal intern)
        {
            Type = intern.Type;
            // The array must exist before the indexed copy from Data1 to Data8 below.
            Data = new byte[8];
            Id = intern.UnionCanBufCfgInternal.Tx.ID;
            Data[0] = intern.UnionCanBufCfgInternal.Tx.Data1;
            Data[1] = intern.UnionCanBufCfgInternal.Tx.Data2;
            Data[2] = intern.UnionCanBufCfgInternal.Tx.Data3;
            Data[3] = intern.UnionCanBufCfgInternal.Tx.Data4;
            Data[4] = intern.UnionCanBufCfgInternal.Tx.Data5;
            Data[5] = intern.UnionCanBufCfgInternal.Tx.Data6;
            Data[6] = intern.UnionCanBufCfgInternal.Tx.Data7;
            Data[7] = intern.UnionCanBufCfgInternal.Tx.Data8;
            // DLC sits in bits 0 to 3. The flags follow: extended ID in bit 4, Tx acknowledge in
            // bit 5, Tx request in bit 6 and NewData in bit 7. This differs from remote Tx, where
            // bit 7 is auto response.
            DLC = Bitfield.GetValue(intern.UnionCanBufCfgInternal.Tx.Bf, 0, 4);
            EnableIDExtended = Bitfield.GetValue(intern.UnionCanBufCfgInternal.Tx.Bf, 4);
            EnableTxAcknowledge = Bitfield.GetValue(intern.UnionCanBufCfgInternal.Tx.Bf, 5);
            EnableTxRequest = Bitfield.GetValue(intern.UnionCanBufCfgInternal.Tx.Bf, 6);
            NewData = Bitfield.GetValue(intern.UnionCanBufCfgInternal.Tx.Bf, 7);
        }

        /// <summary>
        ///     The ID to use for the Tx buffer
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        ///     The data message for the buffer
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        ///     The Data length coded, DLC, to be copied to the Tx buffer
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
        ///     If this bit is true; A new frame to be transmitted in transmit mode
        /// </summary>
        public bool NewData { get; set; }
    }
}
