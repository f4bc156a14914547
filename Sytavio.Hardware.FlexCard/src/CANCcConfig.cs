using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Configuration for CAN controllers
    /// </summary>
    public class CANCcConfig
    {
        /// <summary>
        ///     Constructor for defining a CC configuration.
        ///     All bit times are defined in Tau = 1/48MHz (≈20.83ns)
        /// </summary>
        /// <param name="enableAutomaticRetransmission">
        ///     Enables automatic retransmission
        /// </param>
        public CANCcConfig(ushort baudRatePrescaler, ushort synchronizationJumpWidth, ushort timeSegment1, ushort timeSegment2, bool enableAutomaticRetransmission)
        {
            // The values are stored without checks; the limits described on each property are not
            // enforced here.
            BaudRatePrescaler = baudRatePrescaler;
            SynchronizationJumpWidth = synchronizationJumpWidth;
            TimeSegment1 = timeSegment1;
            TimeSegment2 = timeSegment2;
            EnableAutomaticRetransmission = enableAutomaticRetransmission;
        }


        /// <summary>
        ///     Constructor for defining a CC configuration
        /// </summary>
        public CANCcConfig()
        {
            // All timing fields start at zero, so this configuration must be filled in before it
            // is applied.
            BaudRatePrescaler = 0;
            SynchronizationJumpWidth = 0;
            TimeSegment1 = 0;
            TimeSegment2 = 0;
            EnableAutomaticRetransmission = false;
        }

        /// <summary>
        ///     Constructor for CANCcConfig, for serialization.
        /// </summary>
        /// <param name="intern">The internal configuration struct</param>
        internal CANCcConfig(CANCcConfigInternal intern)
        {
            BaudRatePrescaler = intern.BaudRatePrescaler;
            SynchronizationJumpWidth = intern.SynchronizationJumpWidth;
            TimeSegment1 = intern.TimeSegment1;
            TimeSegment2 = intern.TimeSegment2;
            // Only the value 1 counts as enabled; any other value in the internal structure reads
            // as disabled.
            EnableAutomaticRetransmission = intern.EnableAutomaticRetransmission == 1;
        }

        /// <summary>
        ///     The system clock  (48 MHz) divisor.<br />
        /// </summary>
        public ushort BaudRatePrescaler { get; set; }

        /// <summary>
        ///     The re-synchronization jump width.<br />
        /// </summary>
        public ushort SynchronizationJumpWidth { get; set; }

        /// <summary>
        ///     Sets the position of the sample point. The sample bit location can be programmed between 1 and 16 time quanta (Tq)
        ///     from the start of the bit time. If Time Segment 1 is programmed to 0, the position of the start of the bit time is
        ///     automatically resynchronized on the edges occurring during the transmission or receive.
        /// </summary>
        public ushort TimeSegment1 { get; set; }

        /// <summary>
        ///     Sets the position of the transmit point in the bit time. In the quantizing process the synchronisation segment
        ///     (two Tq), Time Segment 1 (1 to 16 Tq), and Time Segment 2 (3 to 8 Tq) have to be maintained at all times. In addition
        ///     the total bit time has to be greater than or equal to eight Tq:<br />
        /// </summary>
        public ushort TimeSegment2 { get; set; }

        /// <summary>
        ///     Whenever the CAN controller detects an error condition, it sets the transmission status in each buffer and the FIFO
        ///     completion status to 00b (transmission interrupted), cancels subsequent transmission requests, and automatically
        ///     re-sets the transmission request flags for those buffers that can be transmitted. Transmission operation resumes as
        ///     soon as the bus becomes idle again.<br />
        ///     true - Enable automatic re transmission<br />
        ///     false - Disable automatic re transmission| <br />
        /// </summary>
        public bool EnableAutomaticRetransmission { get; set; }
    }
}
