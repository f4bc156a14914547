using Sytavio.Hardware.FlexCard.Native;
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     All bit times are defined in Tau = 1/48MHz (≈20.83ns)
    /// </summary>
    public class CANCcBitTime
    {
        /// <summary>
        /// This field holds the preset that was chosen last; the four timing values may be changed
        /// later without updating it.
        /// </summary>
        private CanFdSampleBaudRate _sampleBaudRate;

        /// <summary>
        ///     Constructor for the CANCcBitTime class
        /// </summary>
        /// <param name="baudRatePrescaler">The system clock  (48 MHz) divisor</param>
        /// <param name="synchronizationJumpWidth">The re-synchronization jump width</param>
        /// <param name="timeSegment1">Sets the position of the sample point.</param>
        /// <param name="timeSegment2">Sets the position of the transmit point in the bit time</param>
        public CANCcBitTime(ushort baudRatePrescaler, ushort synchronizationJumpWidth, ushort timeSegment1, ushort timeSegment2)
        {
            // Raw timing values are stored exactly as given and are not checked against the
            // segment limits.
            BaudRatePrescaler = baudRatePrescaler;
            SynchronizationJumpWidth = synchronizationJumpWidth;
            TimeSegment1 = timeSegment1;
            TimeSegment2 = timeSegment2;
        }

        /// <summary>
        ///     Constructor for the <see cref="CANCcBitTime" /> class
        /// </summary>
        public CANCcBitTime()
        {
        }

        /// <summary>
        ///     CAN bit timing configuration. Used for serializing.
        /// </summary>
        /// <param name="canCcBitTimeInternal">The internal <see cref="CANCcBitTime" /> to convert.</param>
        internal CANCcBitTime(CANCcBitTimeInternal canCcBitTimeInternal)
        {
            // The values are copied field by field from the internal structure, so the two types
            // must keep the same meaning for each field.
            BaudRatePrescaler = canCcBitTimeInternal.BaudRatePrescaler;
            SynchronizationJumpWidth = canCcBitTimeInternal.SynchronizationJumpWidth;
            TimeSegment1 = canCcBitTimeInternal.TimeSegment1;
            TimeSegment2 = canCcBitTimeInternal.TimeSegment2;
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
        ///     Sets the position of the sample point. The sample bit location can be programmed between 1 and 16 time quanta
        ///     (Tq) from the start of the bit time. If Time Segment 1 is programmed to 0, the position of the start of the bit
        ///     time is automatically resynchronized on the edges occurring during the transmission or receive.
        /// </summary>
        public ushort TimeSegment1 { get; set; }

        /// <summary>
        ///     Sets the position of the transmit point in the bit time. In the quantizing process the synchronisation segment
        ///     (two Tq), Time Segment 1 (1 to 16 Tq), and Time Segment 2 (3 to 8 Tq) have to be maintained at all times. In
        ///     addition the total bit time has to be greater than or equal to eight Tq:<br />
        /// </summary>
        public ushort TimeSegment2 { get; set; }

        /// <summary>
        ///     Allows calculating the parameters for CAN standard and CAN FD baudrates
        /// </summary>
        public CanFdSampleBaudRate SampleBaudRate
        {
            set
            {
                // The field is stored before the recalculation, because CalculateParameters reads
                // the field and not the value.
                _sampleBaudRate = value;
                // Assigning a preset overwrites any prescaler, jump width and segments that were
                // set by hand before.
                CalculateParameters();
            }
            get => _sampleBaudRate;
        }

        /// <summary>
        /// Maps each supported bit rate preset to a prescaler, jump width and two time segments.
        /// Any other enum value throws, and in that case the field has already been changed while
        /// the timing values have not.
        /// </summary>
        private void CalculateParameters()
        {
            switch (_sampleBaudRate)
            {
                case CanFdSampleBaudRate.BR33_3:
                    // The presets with TimeSegment1 29 and TimeSegment2 10 differ only in the
                    // prescaler: 15 is used for 33.3 kbit/s, 10 for 50 kbit/s and 1 for 500
                    // kbit/s.
                    BaudRatePrescaler = 15;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 29;
                    TimeSegment2 = 10;
                    break;
                case CanFdSampleBaudRate.BR50:
                    BaudRatePrescaler = 10;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 29;
                    TimeSegment2 = 10;
                    break;
                case CanFdSampleBaudRate.BR62_5:
                    BaudRatePrescaler = 10;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 23;
                    TimeSegment2 = 8;
                    break;
                case CanFdSampleBaudRate.BR83_3:
                    BaudRatePrescaler = 10;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 17;
                    TimeSegment2 = 6;
                    break;
                case CanFdSampleBaudRate.BR100:
                    BaudRatePrescaler = 10;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 14;
                    TimeSegment2 = 5;
                    break;
                case CanFdSampleBaudRate.BR125:
                    BaudRatePrescaler = 10;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 11;
                    TimeSegment2 = 4;
                    break;
                case CanFdSampleBaudRate.BR250:
                    BaudRatePrescaler = 10;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 5;
                    TimeSegment2 = 2;
                    break;
                case CanFdSampleBaudRate.BR500:
                    // This uses the same segments as 33.3 and 50 kbit/s, so the bit rate here
                    // comes only from the smaller prescaler.
                    BaudRatePrescaler = 1;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 29;
                    TimeSegment2 = 10;
                    break;
                case CanFdSampleBaudRate.BR666_7:
                    BaudRatePrescaler = 3;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 8;
                    TimeSegment2 = 1;
                    break;
                case CanFdSampleBaudRate.BR800:
                    BaudRatePrescaler = 5;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 3;
                    TimeSegment2 = 1;
                    break;
                case CanFdSampleBaudRate.BR1000:
                    BaudRatePrescaler = 5;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 2;
                    TimeSegment2 = 1;
                    break;
                case CanFdSampleBaudRate.BR2000:
                    BaudRatePrescaler = 1;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 7;
                    TimeSegment2 = 2;
                    break;
                case CanFdSampleBaudRate.BR4000:
                    BaudRatePrescaler = 1;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 2;
                    TimeSegment2 = 2;
                    break;
                case CanFdSampleBaudRate.BR5000:
                    BaudRatePrescaler = 1;
                    SynchronizationJumpWidth = 1;
                    TimeSegment1 = 2;
                    TimeSegment2 = 1;
                    break;
                default:
                    // An unlisted enum value is rejected instead of leaving the old timing in
                    // place without any signal.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
