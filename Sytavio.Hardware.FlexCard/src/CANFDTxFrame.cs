namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     CAN FD Transmit Frame
    /// </summary>
    public class CANFDTxFrame
    {
        /// <summary>
        ///     CANFDTxFrame constructor.
        /// </summary>
        public CANFDTxFrame()
        {
            // The buffer is sized for the largest CAN FD payload, which is 64 bytes.
            Data = new byte[64];
        }

        /// <summary>
        ///     CAN FD Identifier.
        /// </summary>
        public uint ID { get; set; }

        /// <summary>
        ///     Data Length Coded. Number of bytes. Can be set to different discrete values in CAN FD as opposed to classic CAN. DLC
        ///     of CAN FD can be set to 0-8, 12, 16, 20, 24, 32, 48, and 64.
        /// </summary>
        public uint DLC { get; set; }

        /// <summary>
        ///     Data to transmit. Can be either 0 or DLC bytes.
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        ///     If true, an extended identifier will be sent. If false, a standard identifier will be sent.
        /// </summary>
        public bool EnableIDExtended { get; set; }

        /// <summary>
        ///     If true, reception of an acknowledgement by the callback call: CALLBACK_TYPE_CAN_MESSAGE_TX_CONFIRM will be
        ///     generated.
        /// </summary>
        public bool EnableTxAcknowledge { get; set; }

        /// <summary>
        ///     If true, the frame is sent in CAN FD format.
        /// </summary>
        public bool EnableCanFdFormat { get; set; }

        /// <summary>
        ///     The data bitrate switching flag.
        /// </summary>
        public bool EnableCanFdBitrateSwitch { get; set; }
    }
}
