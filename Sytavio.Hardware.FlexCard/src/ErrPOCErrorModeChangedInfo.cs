using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// The provided additional info. It is interpreted if error is of type <see cref="ErrorPacketFlag.ErrPOCErrorModeChanged"/>.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 8)]
    public class ErrPOCErrorModeChangedInfo
    {
        internal ErrPOCErrorModeChangedInfo() { }

        /// <summary>
        /// Only the low 16 bits carry the state, so Convert.ToInt32 cannot overflow here.
        /// </summary>
        internal ErrPOCErrorModeChangedInfo(ulong additionalInfoUnion)
        {
            State = (State)Convert.ToInt32(additionalInfoUnion & 0xFFFF);
        }

        public State State { get; set; }
    }
}
