/*
 * Base contract for extra device details, exposing tiny assignments.
 */
using System.Collections.Generic;

namespace CytaRen.Core
{
  public interface IAdditionalDeviceInfo
  {
    public IEnumerable<ITinyInfo> TinyAssignments { get; }
  }
}
