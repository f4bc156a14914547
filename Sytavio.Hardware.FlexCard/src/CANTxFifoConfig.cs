using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Configuration for the transmit FIFO
    /// </summary>
    public class CANTxFifoConfig
    {
        /// <summary>
        ///     Constructor for a tx fifo configuration object.
        /// </summary>
        public CANTxFifoConfig()
        {
        }

        /// <summary>
        ///     Tx Fifo Configuration constructor for de-serializing.
        /// </summary>
        /// <param name="intern">The internal configuration struct.</param>
        internal CANTxFifoConfig(CANTxFifoConfigInternal intern)
        {
            // Buffer number and interval are copied as they are. Bit 0 of Bf is the retransmission
            // flag and bit 1 the acknowledge flag.
            BufferNumber = intern.BufferNumber;
            TimerInterval = intern.TimerInterval;
            // Bit 0 enables retransmission.
            EnableRetransmission = Bitfield.GetValue(intern.Bf, 0);
            EnableTxAcknowledge = Bitfield.GetValue(intern.Bf, 1);
        }

        /// <summary>
        ///     The last buffer number of the Transmit Fifo.
        /// </summary>
        public uint BufferNumber { get; set; }

        /// <summary>
        ///     transmission interval of the frames transmitted in Tx Fifo
        /// </summary>
        public uint TimerInterval { get; set; }

        /// <summary>
        ///     It allows automatic retransmission of frames with losses in arbitration or errors in transmission.
        /// </summary>
        public bool EnableRetransmission { get; set; }

        /// <summary>
        ///     Enables receipt of transmission events showing successful transmission of frames.
        /// </summary>
        public bool EnableTxAcknowledge { get; set; }
    }
}
