/*
 * Immutable pair of a decoded reply value and the exchange's status.
 */
namespace CytaRen.Core.Internal.HwCom
{
  public readonly struct RequestResult<TResult>
  {
    public RequestResult(TResult result, Sytavio.Hardware.Communications.ResultType status)
    {
      Result = result;
      Status = status;
    }

    public TResult Result { get; }
    public Sytavio.Hardware.Communications.ResultType Status { get; }
  }
}
