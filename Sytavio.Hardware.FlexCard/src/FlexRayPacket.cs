using System;
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// The Frame events are used to indicate to a network node a detected incoming flexray frame (also known as PDU).
    /// </summary>
    [Serializable]
    public class FlexRayPacket : PacketBase
    {
        /// <summary>
        /// Construct a new instance with default values.
        /// </summary>
        public FlexRayPacket() { }

        /// <summary>
        /// Bf1 holds the frame id, five header flags, the payload length and the cycle count. Bf2
        /// holds the header CRC. Bf3 holds the status flags and the frame CRC. The field widths
        /// bound the ranges: id 0-2047, payload 0-127 words, cycle 0-63.
        /// </summary>
        internal FlexRayPacket(FlexRayPacketInternal packetInternal)
        {
            Id = Bitfield.GetValue(packetInternal.Bf1, 0, 11);
            Startup = Bitfield.GetValue(packetInternal.Bf1, 11);
            Sync = Bitfield.GetValue(packetInternal.Bf1, 12);
            Nf = Bitfield.GetValue(packetInternal.Bf1, 13);
            Pp = Bitfield.GetValue(packetInternal.Bf1, 14);
            ReservedBit = Bitfield.GetValue(packetInternal.Bf1, 15);
            PayloadLength = Bitfield.GetValue(packetInternal.Bf1, 16, 7);
            CycleCount = Bitfield.GetValue(packetInternal.Bf1, 23, 6);
            HeaderCRC = Bitfield.GetValue(packetInternal.Bf2, 0, 11);

            // PayloadLength must be decoded before this call, because it sets how many words are
            // copied.
            SetData(PayloadLength, packetInternal.IntPtrData);

            Channel = packetInternal.Channel;

            ValidFrame = Bitfield.GetValue(packetInternal.Bf3, 0);
            SyntaxError = Bitfield.GetValue(packetInternal.Bf3, 1);
            ContentError = Bitfield.GetValue(packetInternal.Bf3, 2);
            SlotBoundaryViolation = Bitfield.GetValue(packetInternal.Bf3, 3);
            AsyncMode = Bitfield.GetValue(packetInternal.Bf3, 4);
            FrameCRC = Bitfield.GetValue(packetInternal.Bf3, 5, 24);
            TimeStamp = packetInternal.TimeStamp;
            Cc = packetInternal.CC;
        }

        /// <inheritdoc />
        public override PacketType Type => PacketType.PacketTypeFlexRay;

        /// <summary>
        /// Shows the frame id (used to identify the frame) valid from 0-2047
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// Indicates if frame used for startup.
        /// </summary>
        public bool Startup { get; set; }

        /// <summary>
        /// Indicates if frame used for sync.
        /// </summary>
        public bool Sync { get; set; }

        /// <summary>
        /// Shows if frame has nullframe status.
        /// </summary>
        public bool Nf { get; set; }

        /// <summary>
        /// Shows if frame has precedent payload.
        /// </summary>
        public bool Pp { get; set; }

        /// <summary>
        /// Reserved bit of packet.
        /// </summary>
        public bool ReservedBit { get; set; }

        /// <summary>
        /// Shows the length in word of receiving data.
        /// </summary>
        public uint PayloadLength { get; set; }

        /// <summary>
        /// Shows the macrotick cycle count value on which packet was received.
        /// </summary>
        public uint CycleCount { get; set; }

        /// <summary>
        /// Shows the header cyclic redundancy check sum of packet.
        /// </summary>
        public uint HeaderCRC { get; set; }

        /// <summary>
        /// To receive this payload variable must be assigned manually.
        /// </summary>
        public ushort[] Data { get; set; }

        /// <summary>
        /// Shows on which physical channel packet is received.
        /// </summary>
        public Channel Channel { get; set; }

        /// <summary>
        /// Shows that the frame is valid.(Frame + Header CRC is correct when frame ended.)
        /// </summary>
        public bool ValidFrame { get; set; }

        /// <summary>
        /// Syntax of frame is incorrect.
        /// </summary>
        public bool SyntaxError { get; set; }

        /// <summary>
        /// Indicates a content error after frame reception.
        /// </summary>
        public bool ContentError { get; set; }

        /// <summary>
        /// Indicates a boundary violation of the slot.
        /// </summary>
        public bool SlotBoundaryViolation { get; set; }

        /// <summary>
        /// The receiving channel is in asynchronous mode.
        /// </summary>
        public bool AsyncMode { get; set; }

        /// <summary>
        /// Shows cyclic redundancy check sum of packet.
        /// </summary>
        public uint FrameCRC { get; set; }

        /// <inheritdoc/>
        public override sealed uint TimeStamp { get; set; }

        /// <summary>
        /// Shows the communication controller unit that has received this packet.
        /// </summary>
        public Cc Cc { get; set; }

        /// <summary>
        /// Copies payloadLength 16-bit words straight from unmanaged memory, so the native buffer
        /// must hold at least that many. Example: a length of 3 reads 6 bytes.
        /// </summary>
        private unsafe void SetData(uint payloadLength, IntPtr data)
        {
            if (data == IntPtr.Zero)
            {
                Data = null;
                return;
            }
            if (payloadLength == 0)
            {
                Data = null;
                return;
            }
            var words = new ushort[payloadLength];
            var source = (ushort*) data;
            for (var i = 0; i < payloadLength; i++)
            {
                words[i] = *source++;
            }
            Data = words;
        }
    }
}
