/*
 * Declares P/Invoke bindings into the native fcBase library. They cover opening and closing a card
 * handle, setting and getting the license key, the reconfigure start, stop, read and write calls,
 * and selecting a firmware image by index. Each returns a uint status, and callers here treat zero
 * as success.
 */
using System.Runtime.InteropServices;

namespace CytaRen.Core.Internal.FlexCardApi
{
  class NativeMethods
  {
    [DllImport("fcBase")]
    internal static extern uint fcbOpenInternal(out nint phFlexCard, uint id, uint code);

    [DllImport("fcBase")]
    internal static extern uint fcbClose(nint phFlexCard);

    [DllImport("fcBase")]
    internal static extern uint fcbLicenseKeySet(nint hFlexCard, uint[] pLicense, uint uiLicenseSize);

    [DllImport("fcBase")]
    internal static extern uint fcbLicenseKeyGet(nint hFlexCard, uint[] pLicense, uint uiLicenseSize);

    [DllImport("fcBase")]
    internal static extern uint fcbReconfigureStartV2(nint hFlexCard, uint uiIndex);

    [DllImport("fcBase")]
    internal static extern uint fcbReconfigureStop(nint hFlexCard);

    [DllImport("fcBase")]
    internal static extern uint fcbReconfigureReadV2(nint hFlexCard, uint uiAddress, ref uint pData, uint uiIndex);

    /// <summary>
    /// [In, Out] makes the marshaller copy the natively filled values back into the managed array.
    /// </summary>
    [DllImport("fcBase")]
    internal static extern uint fcbReconfigureReadV3(nint hFlexCard, uint uiAddress, [In, Out] uint[] pData, uint uiIndex);

    [DllImport("fcBase")]
    internal static extern uint fcbReconfigureWriteV2(nint hFlexCard, uint uiAddress, [In] uint[] aData, uint uiIndex);
    [DllImport("fcBase")]
    internal static extern uint fcbFWSelectImage(nint hFlexCard, uint uiIndex);
  }
}
