/*
 * Builds and parses the frames exchanged with the device. A frame has an eight-byte header (two
 * start bytes, a big-endian total length, category, code and two zero bytes), then the payload,
 * then a two-byte trailer. CreateMessageRequestPayload writes such a frame. GetPayloadBytes scans
 * a received buffer for a frame whose category and code match the message and returns its payload
 * slice with a status.
 */
using System;
using System.Buffers.Binary;

namespace CytaRen.Core.Internal.HwCom
{
  public class MessageBuilder
  {
    public const uint MessageLengthHeaderAndTrailer = HwcomMessageHeaderLength + HwcomMessageTrailerLength;
    private const byte HwcomMessageHeaderIndicator0 = 0xf0;
    private const byte HwcomMessageHeaderIndicator1 = 0x5a;
    private const byte HwcomMessageTrailerIndicator0 = 0xa5;
    private const byte HwcomMessageTrailerIndicator1 = 0x0f;
    private const uint HwcomMessageHeaderLength = 8;
    private const uint HwcomMessageTrailerLength = 2;
    private const int PosMsgLength = 2;
    private const int PosMsgCat = 4;
    private const int PosMsgCode = 5;
    private const int PosMsgFirstData = 8;
    /// <summary>
    /// The low six bits carry the code; the top two bits mark request, ack or failure.
    /// </summary>
    private const byte MsgCodeMask = 0x3f;
    private const byte MsgAck = 0x40;
    private const byte MsgFailure = 0x80;
    private const byte MsgFailureExtended = 0xC0;

    internal static byte[] CreateMessageRequestPayload(byte messageCategory, byte messageCode, byte[] payload = null)
    {
      var payloadLength = payload != null ? (uint)payload.Length : 0;
      // Total frame length, e.g. a 4-byte payload gives 8 + 4 + 2 = 14.
      var messageSize = (ushort)(HwcomMessageHeaderLength + payloadLength + HwcomMessageTrailerLength);

      var buffer = new ByteBuffer(messageSize);
      buffer
        .Add(HwcomMessageHeaderIndicator0)
        .Add(HwcomMessageHeaderIndicator1)
        .Add(messageSize)
        .Add(messageCategory)
        .Add(messageCode)
        .AddEmptyByte()
        .AddEmptyByte()
        .Add(payload)
        .Add(HwcomMessageTrailerIndicator0)
        .Add(HwcomMessageTrailerIndicator1);

      return buffer.Buffer;
    }

    internal static Span<byte> GetPayloadBytes<TResult>(IMessage<TResult> message, Span<byte> bytes, out Sytavio.Hardware.Communications.ResultType result)
    {
      // Response has to be at least the expected message's payload size plus know send and receive bytes
      if (bytes.Length < message.ResponsePayloadSizeHint + MessageLengthHeaderAndTrailer)
      {
        // The buffer must hold the expected payload plus ten framing bytes, e.g. a hint of 24
        // needs 34 bytes.
        result = Sytavio.Hardware.Communications.ResultType.FcResInvalidFrame;
        return Span<byte>.Empty;
      }

      // Stops one byte early because each check also reads bytes[i + 1].
      var searchRangeMax = bytes.Length - 1;
      for (int i = 0; i < searchRangeMax; i++)
      {
        // Start sequence identified
        if (bytes[i] == HwcomMessageHeaderIndicator0 && bytes[i + 1] == HwcomMessageHeaderIndicator1 && i + PosMsgLength + 2 <= bytes.Length)
        {
          // The length field counts the whole frame, header and trailer included, so the trailer
          // starts at i + length - 2.
          var length = BinaryPrimitives.ReadUInt16BigEndian(bytes.Slice(i + PosMsgLength, 2));
          // Lengths under ten or running past the buffer are skipped, and the scan moves on one
          // byte.
          if (length >= MessageLengthHeaderAndTrailer && i + length <= bytes.Length)
          {
            // End sequence identified
            if (bytes[i + length - 2] == HwcomMessageTrailerIndicator0 && bytes[i + length - 1] == HwcomMessageTrailerIndicator1)
            {
              var messageCategory = bytes[i + PosMsgCat]; // for Cat + Code:see enumerations: MsgCategory, MsgCodes
              var messageCode = bytes[i + PosMsgCode]; // for Cat + Code:see enumerations: MsgCategory, MsgCodes

              // es prueft auf Req: 3f, Ack: 40, Nack: 80, NackEx: c0
              // Check for message category and message code
              if ((messageCode & MsgCodeMask) == message.MessageCode && messageCategory == message.MessageCategory)
              {
                // The data is sliced from the start of the frame at i.
                if ((messageCode & MsgFailureExtended) == MsgAck) // Ack
                {
                  // Example: reply code 0x41 masks to code 0x01, and 0x41 & 0xC0 is 0x40, so it
                  // counts as an ack. The slice is always ResponsePayloadSizeHint bytes.
                  result = Sytavio.Hardware.Communications.ResultType.FcResOk;
                  return bytes.Slice(i + PosMsgFirstData, message.ResponsePayloadSizeHint);
                }

                // Both failure forms, 0x80 and 0xC0, land here; top bits 00 match no branch, so
                // scanning continues.
                if ((messageCode & MsgFailure) == MsgFailure) // Nack
                {
                  // A twelve-byte failure frame carries a big-endian error code that becomes the
                  // status. A shorter one reports FcResOk with an empty span, and a longer one
                  // reports an invalid frame.
                  if (length < (MessageLengthHeaderAndTrailer + 2)) // 2: ErrorCode
                  {
                    result = Sytavio.Hardware.Communications.ResultType.FcResOk;
                  }
                  else if (length > (MessageLengthHeaderAndTrailer + 2)) // 2: ErrorCode
                  {
                    result = Sytavio.Hardware.Communications.ResultType.FcResInvalidFrame;
                  }
                  else
                  {
                    result = (Sytavio.Hardware.Communications.ResultType)BinaryPrimitives.ReadUInt16BigEndian(bytes.Slice(i + PosMsgFirstData, 2));
                  }

                  return Span<byte>.Empty;
                }
              }
              else
              {
                // not the message we were looking for, skip and search for next header (the loop adds the last one)
                i += length - 1;
              }
            }
          }
        }
      }

      // Reached when no complete matching ack or failure frame was found.
      result = Sytavio.Hardware.Communications.ResultType.FcResInvalidFrame;
      return Span<byte>.Empty;
    }
  }
}
