using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Four-part version as the driver reports it. It sits inline in the native info structs, so
    /// keep the field order. A firmware slot that was never written reports 255.255.255.255.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct VersionNumber
    {
        public int Major;

        public int Minor;

        public int Update;

        public int Release;
    }
}
