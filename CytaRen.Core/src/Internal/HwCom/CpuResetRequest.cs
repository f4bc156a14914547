/*
 * Asks for a CPU reset, waiting four seconds for the reply; any decoded reply yields true.
 */
using System;

namespace CytaRen.Core.Internal.HwCom
{
  public class CpuResetRequest : Message<bool>
  {
    public CpuResetRequest() : base(HwCom.MessageCategory.CpuControl, HwCom.MessageCode.CpuReset)
    {
      this.ReadTimeout = TimeSpan.FromSeconds(4);
    }

    public override bool DecodeResponse(Span<byte> payloadBytes)
    {
      return true;
    }
  }
}
