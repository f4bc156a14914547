namespace CytaRen
{
  /// <summary>
  /// A screen that can refuse to let the main window close, for example while a write runs.
  /// </summary>
  public interface IClosing
  {
    bool CanClose { get; }
  }
}
