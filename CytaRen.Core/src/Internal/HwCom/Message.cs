/*
 * Base for requests. It stores the category and code and defaults to a one-second read timeout, a
 * 100 ms connect timeout and a two-byte expected reply payload. Request frames
 * GetPayloadForRequest's output through MessageBuilder.
 */
using System;
using System.Buffers.Binary;

namespace CytaRen.Core.Internal.HwCom
{
  public abstract class Message<TResult> : IMessage<TResult>
  {
    readonly byte messageCode;
    readonly byte messageCategory;
    public abstract TResult DecodeResponse(Span<byte> payloadBytes);

    internal Message(byte category, byte code, int responseSizeHint = 2)
    {
      this.ReadTimeout = TimeSpan.FromMilliseconds(1000);
      this.ConnectTimeout = TimeSpan.FromMilliseconds(100);
      this.messageCode = code;
      this.messageCategory = category;
      ResponsePayloadSizeHint = responseSizeHint;
    }

    public byte MessageCode => messageCode;

    public byte MessageCategory => messageCategory;

    public int ResponsePayloadSizeHint { get; }

    public TimeSpan ReadTimeout { get; set; }

    public TimeSpan ConnectTimeout { get; set; }

    public byte[] Request()
    {
      return MessageBuilder.CreateMessageRequestPayload(messageCategory, messageCode, GetPayloadForRequest());
    }

    /// <summary>
    /// Returns null by default, giving a ten-byte frame of header and trailer only.
    /// </summary>
    public virtual byte[] GetPayloadForRequest() => null;
  }
}
