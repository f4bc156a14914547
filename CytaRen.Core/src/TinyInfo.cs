namespace CytaRen.Core
{
  /// <summary>
  /// One transceiver assignment: its 1-based position and display name.
  /// </summary>
  public class TinyInfo : ITinyInfo
  {
    public TinyInfo(int slot, string name)
    {
      this.Slot = slot;
      this.Name = name;
    }

    public int Slot { get; }
    public string ProductNumber { get; }
    public string Name { get; }
    public int TypeId { get; }
  }
}
