using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Number of communication controllers per kind. It sits inline in the native info structs,
    /// so keep the field order.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct NumberCC
    {
        public int FlexRay;

        public int CAN;

        public int FlexRaySelfSync;
    }
}
