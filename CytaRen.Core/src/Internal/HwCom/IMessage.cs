/*
 * One request/reply exchange: category, code, reply payload size, timeouts, encoded request, reply
 * decoder.
 */
using System;

namespace CytaRen.Core.Internal.HwCom
{
  public interface IMessage<TResult>
  {
    byte MessageCode { get; }
    byte MessageCategory { get; }

    int ResponsePayloadSizeHint { get; }

    TimeSpan ReadTimeout { get; }
    TimeSpan ConnectTimeout { get; }

    byte[] Request();
    TResult DecodeResponse(Span<byte> payloadBytes);
  }
}
