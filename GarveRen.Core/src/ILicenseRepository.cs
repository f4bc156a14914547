using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarveRen.Core
{
    /// <summary>
    /// Disposable, so callers must dispose it to release whatever store it wraps.
    /// </summary>
    public interface ILicenseRepository : IDisposable
    {
        Task<IEnumerable<ILicenseModel>> Get();

        Task<IEnumerable<ILicenseModel>> GetBySerialNumber(ulong serialNumber);

        /// <summary>
        /// Synchronous, unlike the other members.
        /// </summary>
        ulong GetKey();

        Task<IEnumerable<IRuntimeInfo>> GetRunTimeInfos();

        Task<IEnumerable<ILicenseModel>> Search(string pattern);

        /// <summary>
        /// The order number is optional and may be null.
        /// </summary>
        Task Insert(ILicenseModel model, int? orderNumber);
    }
}
