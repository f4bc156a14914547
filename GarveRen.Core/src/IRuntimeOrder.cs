using System;

namespace GarveRen.Core
{
    /// <summary>
    /// Either expiry may be null when the order did not include that tier.
    /// </summary>
    public interface IRuntimeOrder
    {
        int OrderNumber { get; }

        DateTime CreatedTime { get; }

        DateTime? Standard { get; }

        DateTime? Extended { get; }
    }
}
