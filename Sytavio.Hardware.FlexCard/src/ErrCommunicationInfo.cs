using System;
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// The provided additional info of communication error element. It is interpreted if error is of type <see cref="ErrorPacketFlag.ErrFlexDeviceCommunication"/>.
    /// </summary>
    [Serializable]
    public class ErrCommunicationInfo
    {
        internal ErrCommunicationInfo() { }

        /// <summary>
        /// The two words are read separately. The first is taken whole as the bus type. Only the
        /// low byte of the second becomes the error type, and its upper bits are dropped. Values
        /// outside the enums are cast without an error.
        /// </summary>
        internal ErrCommunicationInfo(uint additionalInfoUnion1, uint additionalInfoUnion2)
        {
            Bus = (BusType)additionalInfoUnion1;
            TypeOfError = (CommunicationErrorType)(additionalInfoUnion2 & 0xFF);
        }

        /// <summary>
        /// Shows the type of bus associated with this error packet.
        /// </summary>
        public BusType Bus { get; set; }

        /// <summary>
        /// Shows the cause of the last communication error.
        /// </summary>
        public CommunicationErrorType TypeOfError { get; set; }
    }
}
