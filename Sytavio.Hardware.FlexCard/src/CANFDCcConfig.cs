namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Configuration of a CAN controller for CAN FD transmission.
    /// </summary>
    public class CANFDCcConfig
    {
        /// <summary>
        ///     Constructor for CANFDCcConfig.
        /// </summary>
        public CANFDCcConfig()
        {
            // By default nominal and data phases use the 500 kbit/s and 2000 kbit/s presets, and
            // FD mode, bit rate switching and retransmission are all turned on.
            NominalBitTime = new CANCcBitTime();
            // Setting the preset fills in the four timing values through CalculateParameters.
            NominalBitTime.SampleBaudRate = CanFdSampleBaudRate.BR500;
            DataBitTime = new CANCcBitTime();
            DataBitTime.SampleBaudRate = CanFdSampleBaudRate.BR2000;
            EnableCANFDOperation = true;
            EnableCANFDBitRateSwitch = true;
            EnableAutomaticRetransmission = true;
            FrameFormat = CANFDFrameFormat.CANFDFormatIso11898_1;
        }

        /// <summary>
        ///     Describes how your bits are divided in each Time Quanta.<br />
        ///     ((2 ... 1 +Time Segment 1 ... 0 + Time Segment 2 ... 0) where Tq = (Baud Rate Prescaler +1) / 48MHz)
        /// </summary>
        public CANCcBitTime NominalBitTime { get; set; }

        /// <summary>
        ///     Describes how your CAN 2.0 bits are divided in each Time Quanta.<br />
        ///     ((2 ... 1 +Time Segment 1 ... 0 + Time Segment 2 ... 0) where Tq = (Baud Rate Prescaler +1) / 48MHz)
        /// </summary>
        public CANCcBitTime DataBitTime { get; set; }

        /// <summary>
        ///     All buffers with frame format attribute Format are configured to transmit and receive CAN FD frames with ISO
        ///     11898-1
        /// </summary>
        public CANFDFrameFormat FrameFormat { get; set; }

        /// <summary>
        ///     Whenever the CAN controller detects an error condition, it sets the transmission status in each buffer and the FIFO
        ///     completion status to 00b (transmission interrupted), cancels subsequent transmission requests, and automatically
        ///     re-sets the transmission request flags for those buffers that can be transmitted. Transmission operation resumes
        ///     as soon as the bus becomes idle again.
        /// </summary>
        public bool EnableAutomaticRetransmission { get; set; }

        /// <summary>
        ///     If this bit is true, the CAN controller supports CAN FD operation
        ///     If this bit is false, FD format bits are ignored (CAN controller works in CAN 2.0 mode).
        /// </summary>
        public bool EnableCANFDOperation { get; set; }

        /// <summary>
        ///     If this bit is true, bit rate switching for transmissions is enabled.
        /// </summary>
        public bool EnableCANFDBitRateSwitch { get; set; }
    }
}
