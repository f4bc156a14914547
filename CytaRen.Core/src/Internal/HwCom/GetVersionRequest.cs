/*
 * Requests the version with a caller-set connect timeout and a four-byte reply payload.
 */
using System;

namespace CytaRen.Core.Internal.HwCom
{
  public class GetVersionRequest : Message<Version>
  {
    public GetVersionRequest(TimeSpan connectTimeOut) : base(HwCom.MessageCategory.CommunicationGeneral, HwCom.MessageCode.VersionRequest, 4)
    {
      this.ConnectTimeout = connectTimeOut;
    }

    public override Version DecodeResponse(Span<byte> payloadBytes)
    {
      // Reply bytes 1, 2, 3, 4 decode to version 1.2.3.4.
      return new Version(payloadBytes[0], payloadBytes[1], payloadBytes[2], payloadBytes[3]);
    }
  }
}
