 /*
  * Treats two device entries as the same unit when their serial numbers match, whatever their
  * concrete class or device type.
  */
 using System;
 using System.Collections.Generic;
 
 namespace CytaRen.Core {
     public class DeviceInfoComparerBySerialNumber : IEqualityComparer<IDeviceInfo> {
         public bool Equals(IDeviceInfo x, IDeviceInfo y) {
             if (Object.ReferenceEquals(x, y)) return true;
 
             // Two nulls are equal through the reference check above, while null against a
             // non-null entry is unequal.
             if (Object.ReferenceEquals(x, null)) return false;
             if (Object.ReferenceEquals(y, null)) return false;
 
             return x.SerialNumber == y.SerialNumber;
         }
 
         public int GetHashCode(IDeviceInfo obj) {
             // Unlike Equals, this rejects null, so sequences hashed with this comparer must not
             // contain null entries.
             if (obj == null) throw new ArgumentNullException(nameof(obj));
             return obj.SerialNumber.GetHashCode();
         }
     }
 }
