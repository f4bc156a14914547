/*
 * Describes one tiny assignment: slot, product number, name, type id.
 */
namespace CytaRen.Core
{
  public interface ITinyInfo
  {
    int Slot { get; }
    string ProductNumber { get; }
    string Name { get; }
    int TypeId { get; }
  }
}
