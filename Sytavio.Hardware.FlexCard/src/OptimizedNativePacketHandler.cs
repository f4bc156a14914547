/*
 * Turns the native packet chain behind one pointer into a list of managed packets. For each node
 * it reads the header, then the data for that packet kind, then follows the link to the next node.
 * Only the eight kinds listed in the switch become objects, and the list keeps chain order.
 */
using Sytavio.Hardware.FlexCard.Native;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Walks the native packet chain once and copies every packet of a kind that has a class
    /// into a managed packet. Other kinds are skipped.
    /// </summary>
    internal class OptimizedNativePacketHandler : INativePacketHandler
    {
        public List<PacketBase> GetPacketList(IntPtr pointer)
        {
            var packets = new List<PacketBase>();

            // A zero pointer ends the chain, so a zero pointer on entry yields an empty list.
            while (pointer != IntPtr.Zero)
            {
                // Copies only the header into a managed struct; both UnionPtr and NextPacket are
                // read from this copy.
                var packet = Marshal.PtrToStructure<PacketInternal>(pointer);
                var data = packet.UnionPtr;

                // Kinds without a case add nothing, but the loop still advances, so an unknown
                // node does not stop the walk.
                switch (packet.Type)
                {
                    case PacketType.PacketTypeInfo:
                        packets.Add(new InfoPacket(Marshal.PtrToStructure<InfoPacketInternal>(data)));
                        break;
                    case PacketType.PacketTypeFlexRay:
                        packets.Add(new FlexRayPacket(Marshal.PtrToStructure<FlexRayPacketInternal>(data)));
                        break;
                    case PacketType.PacketTypeError:
                        packets.Add(new ErrorPacket(Marshal.PtrToStructure<ErrorPacketInternal>(data)));
                        break;
                    case PacketType.PacketTypeCAN:
                        packets.Add(new CANPacket(Marshal.PtrToStructure<CANPacketInternal>(data)));
                        break;
                    case PacketType.PacketTypeCANError:
                        packets.Add(new CANErrorPacket(Marshal.PtrToStructure<FcCANErrorPacketInternal>(data)));
                        break;
                    case PacketType.PacketTypeCANFD:
                        packets.Add(new CANFDPacket(Marshal.PtrToStructure<CANFDPacketInternal>(data)));
                        break;
                    case PacketType.PacketTypeCANFDError:
                        packets.Add(new CANFDErrorPacket(Marshal.PtrToStructure<CANFDErrorPacketInternal>(data)));
                        break;
                    case PacketType.PacketTypeEthernet:
                        packets.Add(new EthernetPacket(Marshal.PtrToStructure<EthernetPacketInternal>(data)));
                        break;
                }

                // The walk only reads native memory; nothing here frees it.
                pointer = packet.NextPacket;
            }

            return packets;
        }
    }
}
