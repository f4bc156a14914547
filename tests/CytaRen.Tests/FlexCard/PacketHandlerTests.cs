using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Sytavio.Hardware.FlexCard;
using Sytavio.Hardware.FlexCard.Native;
using Xunit;

namespace CytaRen.Tests.FlexCard
{
    /// <summary>
    /// The packet handler that General.Receive uses, on a native chain built here with one
    /// packet of every kind.
    /// </summary>
    public class PacketHandlerTests
    {
        private readonly List<IntPtr> allocations = new List<IntPtr>();

        [Fact]
        public void GetPacketList_builds_every_kind_in_chain_order_and_skips_kinds_without_class()
        {
            var chain = Chain(
                (PacketType.PacketTypeInfo, new InfoPacketInternal { BfCorrection1 = 0x3005, CC = Cc.Cc2 }),
                (PacketType.PacketTypeFlexRay, new FlexRayPacketInternal { Bf1 = 42 | 2 << 16 | 5 << 23, IntPtrData = Native(new short[] { 0x1234, 0x5678 }), Channel = Channel.ChannelB, Bf3 = 1 }),
                (PacketType.PacketTypeError, new ErrorPacketInternal { Flag = ErrorPacketFlag.ErrSyntax, AdditionalInfoUnion1 = 1, AdditionalInfoUnion2 = 16 }),
                (PacketType.PacketTypeStatus, new StatusPacketInternal()),
                (PacketType.PacketTypeCAN, new CANPacketInternal { Bf1 = 0x123 | 1 << 29, Bf2 = 3 | 2 << 8, Data = 0xBBAA }),
                (PacketType.PacketTypeCANError, new FcCANErrorPacketInternal { State = CANCcState.CANCcStateBusOff, TransmitErrorCounter = 255 }),
                (PacketType.PacketTypeCANFD, new CANFDPacketInternal { Bf2 = 9 << 8 | 1 << 15, Data = Native(Enumerable.Range(1, 12).Select(x => (byte)x).ToArray()) }),
                (PacketType.PacketTypeCANFDError, new CANFDErrorPacketInternal { TimeStampLow = 5, TimeStampHigh = 1 }),
                (PacketType.PacketTypeEthernet, new EthernetPacketInternal { PayloadLength = 3, Data = Native(new byte[] { 7, 8, 9 }) }));

            try
            {
                var packets = new OptimizedNativePacketHandler().GetPacketList(chain);

                Assert.Equal(new[] { PacketType.PacketTypeInfo, PacketType.PacketTypeFlexRay, PacketType.PacketTypeError, PacketType.PacketTypeCAN,
                    PacketType.PacketTypeCANError, PacketType.PacketTypeCANFD, PacketType.PacketTypeCANFDError, PacketType.PacketTypeEthernet }, packets.Select(x => x.Type));
                var info = (InfoPacket)packets[0];
                Assert.Equal((5u, 3u, Cc.Cc2), (info.RateCorrection, info.OffsetCorrection, info.Cc));
                var flexRay = (FlexRayPacket)packets[1];
                Assert.Equal((42u, 2u, 5u, Channel.ChannelB, true), (flexRay.Id, flexRay.PayloadLength, flexRay.CycleCount, flexRay.Channel, flexRay.ValidFrame));
                Assert.Equal(new ushort[] { 0x1234, 0x5678 }, flexRay.Data);
                var error = (ErrorPacket)packets[2];
                Assert.Equal((Channel.ChannelA, 16u), (error.ErrSlotInfo.Channel, error.ErrSlotInfo.SlotCount));
                var can = (CANPacket)packets[3];
                Assert.Equal((0x123u, true, 3u, 2u), (can.Id, can.ExtendedId, can.BufferNumber, can.DLC));
                Assert.Equal(new byte[] { 0xAA, 0xBB, 0, 0, 0, 0, 0, 0 }, can.Data);
                Assert.Equal(CANCcState.CANCcStateBusOff, ((CANErrorPacket)packets[4]).State);
                var canFd = (CANFDPacket)packets[5];
                Assert.True(canFd.FdFormat);
                Assert.Equal(Enumerable.Range(1, 12).Select(x => (byte)x), canFd.Data);
                Assert.Equal(0x100000005ul, ((CANFDErrorPacket)packets[6]).TimeStampLong);
                Assert.Equal(new byte[] { 7, 8, 9 }, ((EthernetPacket)packets[7]).Data);
            }
            finally
            {
                allocations.ForEach(Marshal.FreeHGlobal);
            }
        }

        private IntPtr Chain(params (PacketType Type, object Packet)[] packets)
        {
            var next = IntPtr.Zero;
            foreach (var (type, packet) in packets.Reverse())
            {
                next = Native(new PacketInternal { Type = type, UnionPtr = Native(packet), NextPacket = next });
            }
            return next;
        }

        private IntPtr Native(object structure)
        {
            var memory = Marshal.AllocHGlobal(Marshal.SizeOf(structure));
            allocations.Add(memory);
            Marshal.StructureToPtr(structure, memory, false);
            return memory;
        }

        private IntPtr Native(byte[] bytes)
        {
            var memory = Marshal.AllocHGlobal(bytes.Length);
            allocations.Add(memory);
            Marshal.Copy(bytes, 0, memory, bytes.Length);
            return memory;
        }

        private IntPtr Native(short[] words)
        {
            var memory = Marshal.AllocHGlobal(words.Length * 2);
            allocations.Add(memory);
            Marshal.Copy(words, 0, memory, words.Length);
            return memory;
        }
    }
}
