namespace SYRAVEX.Avalonia
{
    /// <summary>
    /// The button pressed; the names are the button captions of MessageBoxView.
    /// </summary>
    public enum MessageBoxResult
    {
        Ok,
        Yes,
        No,
        Abort,
        Cancel
    }
}
