using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Configuration for a the CanBufCfgCommon
    /// </summary>
    public class CANBufCfgCommon : CANBufCfg
    {
        /// <summary>
        ///     Constructor for the configuration
        /// </summary>
        public CANBufCfgCommon()
        {
            // The payload starts as eight zero bytes, the classic CAN maximum, so callers can set
            // single bytes by index without allocating first.
            Data = new byte[8];
        }

        /// <summary>
        ///     Constructor for the CANBufCfgCommon class using an internal structure.
        /// </summary>
        /// <param name="intern">The internal Common configuration structure.</param>
        internal CANBufCfgCommon(CANBufCfgInternal intern)
        {
            // Only the payload is set up here; none of the fields of the internal structure are
            // copied, so every other property keeps its default value.
            Data = new byte[8];
        }

        /// <summary>
        ///     The ID to use for the common buffer
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        ///     The mask ID to use for the cdommon buffer
        /// </summary>
        public uint MaskId { get; set; }

        /// <summary>
        ///     The data message for the buffer
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        ///     The Data length coded, DLC, to be copied to the common buffer
        /// </summary>
        public uint DLC { get; set; }

        /// <summary>
        ///     Enables the extended identifier
        ///     Each buffer can either be configured independently to process messages with "standard" or "extended" identifier. MCAN supports both identifier formats.
        /// </summary>
        public bool EnableIDExtended { get; set; }

        /// <summary>
        ///     Message direction in which the acceptance filter is running.<br />
        ///     true - Transmit mode <br />
        ///     false - Receive mode. This bit is checked for both received and transmitted messages. The direction of the
        ///     received message can be determined by the peripheral by using the direction bit in the Rx Packet Status
        ///     Register (CAN_RXFS_CMN).
        /// </summary>
        public bool Direction { get; set; }

        /// <summary>
        ///     Message direction of the mask associated with the common identifier<br />
        ///     true - Transmit mask<br />
        ///     false - Receive mask
        /// </summary>
        public bool MaskDirection { get; set; }

        /// <summary>
        ///     Enables mask<br />
        ///     true - The incoming ID is filtered against the corresponding "ID" field under two conditions: "1" is used as "do
        ///     not care" shifted with the "bit place" field <br />
        ///     false - No filtering<br />
        ///     In addition, the following bit combinations are reserved and not used.
        /// </summary>
        public bool EnableMask { get; set; }

        /// <summary>
        ///     Receive a remote frame (RTR=1, Standard) or a remote frame extended (RTR=1, Extended)
        /// </summary>
        public bool EnableRemote { get; set; }

        /// <summary>
        ///     A message is accepted only if it is successfully transmitted.
        ///     If this bit is set to true, the message stored in this buffer is only transmitted when the "Tx Acknowledge" field corresponding to this buffer is also true.
        /// </summary>
        public bool EnableTxAcknowledge { get; set; }

        /// <summary>
        ///     If this bit is true; the message is stored and transmitted
        /// </summary>
        public bool EnableTxRequest { get; set; }

        /// <summary>
        ///     If this bit is true; A new frame received in Rx or Transmit mode or a new frame to be transmitted in transmit mode
        /// </summary>
        public bool NewData { get; set; }
    }
}
