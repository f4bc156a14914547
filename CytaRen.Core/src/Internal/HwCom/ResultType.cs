namespace Sytavio.Hardware.Communications
{
  /// <summary>
  /// Status of a HwCom request. Ok is 0; a nack's error code from the device is cast to this type
  /// as it is, so codes other than these names stand for themselves.
  /// </summary>
  public enum ResultType
  {
    FcResOk = 0,
    FcResInvalidFrame,
    FcResLibraryNotLoaded
  }
}
