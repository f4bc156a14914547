namespace SYRAVEX.Avalonia
{
    /// <summary>
    /// Info is another name for Information.
    /// </summary>
    public enum MessageBoxIcon
    {
        None,
        Information,
        Info = Information,
        Warning
    }
}
