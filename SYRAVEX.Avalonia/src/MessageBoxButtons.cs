using System;

namespace SYRAVEX.Avalonia
{
    /// <summary>
    /// The buttons a message box shows; each flag is one button of MessageBoxView.
    /// </summary>
    [Flags]
    public enum MessageBoxButtons
    {
        Ok = 1,
        Yes = 2,
        No = 4,
        Abort = 8,
        Cancel = 16,
        OkCancel = Ok | Cancel
    }
}
