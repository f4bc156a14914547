namespace CytaRen.Core.Internal.HwCom
{
  /// <summary>
  /// Sends one chunk of an FPGA configuration (target 1 fpga or 2 fpga2), laid out as
  /// DownloadRequest's.
  /// </summary>
  public class DownloadFpgaRequest : DownloadRequest
  {
    public DownloadFpgaRequest(byte target, uint offset, byte[] chunk) : base(HwCom.MessageCode.DownloadFpga, target, offset, chunk)
    {
    }
  }
}
