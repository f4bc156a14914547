/*
 * Packs an ILicenseModel into four 64-bit key words and unpacks them again. Encode lays out 32
 * bytes that hold the serial number, the runtime expiry days and the option flags and counts. It
 * copies them into Key and, when an IKeyEncryption is present and requested, replaces Key with its
 * encrypted form. Decode reverses each step. Option properties are located through KeyPosition
 * tables filled in the constructor, so one table drives both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarveRen.Core
{
    public class LicenseKeyEncoder : ILicenseKeyEncoder
    {
        /// <summary>
        /// This is optional; when it is null, keys are written and read unencrypted whatever
        /// useEncryption says.
        /// </summary>
        private readonly IKeyEncryption keyEncryption;
        /// <summary>
        /// Each table pairs a property selector with a bit position in the 256-bit key: the byte is
        /// position / 8 and the bit is position % 8.
        /// </summary>
        private readonly List<KeyPosition<ILicenseFirmwareOptions, bool>> licenseFirmwareOptionsExpressions = new List<KeyPosition<ILicenseFirmwareOptions, bool>>();
        private readonly List<KeyPosition<ILicenseOperatingSystemOptions, bool>> licenseOperatingSystemOptionsExpressions = new List<KeyPosition<ILicenseOperatingSystemOptions, bool>>();
        private readonly List<KeyPosition<ILicenseBusOptions, bool>> licenseBusOptionsExpressions = new List<KeyPosition<ILicenseBusOptions, bool>>();
        private readonly List<KeyPosition<ILicenseCommunicationControllerOptions, uint>> licenseCommunicationControllerOptionsExpressions = new List<KeyPosition<ILicenseCommunicationControllerOptions, uint>>();

        public LicenseKeyEncoder(IKeyEncryption keyEncryption)
        {
            this.keyEncryption = keyEncryption;

            #region FirmwareOptions
            // Positions 216 to 221 and 223 are bits 0 to 5 and bit 7 of byte 27. Xcp (207) and
            // MCPU (206) are bits 7 and 6 of byte 25, which shares its other bits with the runtime
            // presence flags.
            licenseFirmwareOptionsExpressions.Add(new KeyPosition<ILicenseFirmwareOptions, bool>(x => x.Os, 216));
            licenseFirmwareOptionsExpressions.Add(new KeyPosition<ILicenseFirmwareOptions, bool>(x => x.Logging, 217));
            licenseFirmwareOptionsExpressions.Add(new KeyPosition<ILicenseFirmwareOptions, bool>(x => x.RemainingBusSimulation, 218));
            licenseFirmwareOptionsExpressions.Add(new KeyPosition<ILicenseFirmwareOptions, bool>(x => x.Gateway, 219));
            licenseFirmwareOptionsExpressions.Add(new KeyPosition<ILicenseFirmwareOptions, bool>(x => x.Analyzing, 220));
            licenseFirmwareOptionsExpressions.Add(new KeyPosition<ILicenseFirmwareOptions, bool>(x => x.Control, 221));
            licenseFirmwareOptionsExpressions.Add(new KeyPosition<ILicenseFirmwareOptions, bool>(x => x.Driver, 223));
            licenseFirmwareOptionsExpressions.Add(new KeyPosition<ILicenseFirmwareOptions, bool>(x => x.Xcp, 207));
            licenseFirmwareOptionsExpressions.Add(new KeyPosition<ILicenseFirmwareOptions, bool>(x => x.MCPU, 206));
            #endregion

            #region OperatingSystemOptions
            // Byte 31, bits 4 to 7: LabView 252, Windows 253, Xenomai 254, Linux 255.
            licenseOperatingSystemOptionsExpressions.Add(new KeyPosition<ILicenseOperatingSystemOptions, bool>(f => f.Windows, 253));
            licenseOperatingSystemOptionsExpressions.Add(new KeyPosition<ILicenseOperatingSystemOptions, bool>(f => f.Xenomai, 254));
            licenseOperatingSystemOptionsExpressions.Add(new KeyPosition<ILicenseOperatingSystemOptions, bool>(f => f.Linux, 255));
            licenseOperatingSystemOptionsExpressions.Add(new KeyPosition<ILicenseOperatingSystemOptions, bool>(f => f.LabView, 252));
            #endregion

            #region BusOptions
            // Byte 26: Ethernet is bit 5, CANFD bit 6 and FlexRay bit 7.
            licenseBusOptionsExpressions.Add(new KeyPosition<ILicenseBusOptions, bool>(f => f.FlexRay, 215));
            licenseBusOptionsExpressions.Add(new KeyPosition<ILicenseBusOptions, bool>(f => f.CANFD, 214));
            licenseBusOptionsExpressions.Add(new KeyPosition<ILicenseBusOptions, bool>(f => f.Ethernet, 213));
            #endregion

            #region CommunicationControllerOptions
            // These are 4-bit fields. FlexRay uses bits 0 to 3 and CAN bits 4 to 7 of byte 1, and
            // FlexRaySelfSync uses bits 0 to 3 of byte 2; each stays inside one byte, as
            // KeyPosition requires.
            licenseCommunicationControllerOptionsExpressions.Add(new KeyPosition<ILicenseCommunicationControllerOptions, uint>(f => f.FlexRay, 8, 4));
            licenseCommunicationControllerOptionsExpressions.Add(new KeyPosition<ILicenseCommunicationControllerOptions, uint>(f => f.FlexRaySelfSync, 16, 4));
            licenseCommunicationControllerOptionsExpressions.Add(new KeyPosition<ILicenseCommunicationControllerOptions, uint>(f => f.CAN, 12, 4));
            #endregion

        }


        public void Encode(ILicenseModel licenseModel, bool useEncryption = true)
        {
            // Only bytes 0 to 31 reach Key. The buffer starts zeroed, so any bit that is not
            // written stays 0.
            byte[] buffer = new byte[256];

            //Serial Number
            var serialNumberBytes = BitConverter.GetBytes(licenseModel.SerialNumber);
            for (int i = 0; i < serialNumberBytes.Length; i++)
            {
                // The eight serial-number bytes, in the platform's byte order, go to every fourth
                // byte (0, 4, 8, … 28). A length-8 Set replaces the whole byte, and the bytes in
                // between carry the option fields.
                buffer[i * 4] = BitHelper.Set(buffer[i * 4], serialNumberBytes[i], 0, 8);
            }

            #region FirmwareOptions
            foreach (var expression in this.licenseFirmwareOptionsExpressions)
            {
                expression.ReadLicenseOptionAndAssignToKey(licenseModel.FirmwareOptions, buffer, x => (byte)(x == true ? 1 : 0));
            }
            #endregion

            #region Runtime
            if (licenseModel.RuntimeOptions.ExpiryDateRuntimeStandard.HasValue)
            {

                // The days since Start are cast to ushort and stored in bytes 5 and 6 in
                // BitConverter's byte order; LifeTime becomes 65535 (FF FF).
                var bytes = BitConverter.GetBytes((ushort)licenseModel.RuntimeOptions.ExpiryDateRuntimeStandard.Value.ConvertToRuntimeDays());
                buffer[5] = bytes[0];
                buffer[6] = bytes[1];
                // Bit 5 of byte 25 marks that a standard expiry is stored, so Decode can tell a
                // set date from an empty field.
                buffer[25] = BitHelper.Set(buffer[25], 1, 5, 1);
            }

            if (licenseModel.RuntimeOptions.ExpiryDateRuntimeExtended.HasValue)
            {
                var bytes = BitConverter.GetBytes((ushort)licenseModel.RuntimeOptions.ExpiryDateRuntimeExtended.Value.ConvertToRuntimeDays());
                buffer[7] = bytes[0];
                // The extended value is split across bytes 7 and 9 because byte 8 holds a
                // serial-number byte; bit 4 of byte 25 marks that it is present.
                buffer[9] = bytes[1];
                buffer[25] = BitHelper.Set(buffer[25], 1, 4, 1);
            }
            #endregion

            #region OperatingSystemOptions
            foreach (var expression in this.licenseOperatingSystemOptionsExpressions)
            {
                expression.ReadLicenseOptionAndAssignToKey(licenseModel.OperatingSystemOptions, buffer, x => (byte)(x == true ? 1 : 0));
            }
            #endregion

            #region BusOptions
            foreach (var expression in this.licenseBusOptionsExpressions)
            {
                expression.ReadLicenseOptionAndAssignToKey(licenseModel.BusOptions, buffer, x => (byte)(x == true ? 1 : 0));
            }
            #endregion

            #region CommunicationControllerOptions
            foreach (var expression in this.licenseCommunicationControllerOptionsExpressions)
            {
                // The count is cast to a byte and Set then keeps its low 4 bits, so 17 (0x11) is
                // stored as 1.
                expression.ReadLicenseOptionAndAssignToKey(licenseModel.CommunicationControllerOptions, buffer, x => (byte)x);
            }
            #endregion

            // Rebuilds Key[0] to Key[3] from bytes 0 to 31, eight bytes per word; Key is get-only,
            // so its elements are overwritten in place.
            for (int i = 0; i < 4; i++)
            {
                licenseModel.Key[i] = BitConverter.ToUInt64(buffer, i * 8);
            }

            // The first four words from Encrypt replace Key; Decode must be called with the same
            // useEncryption setting to get the layout back.
            if (keyEncryption != null && useEncryption == true)
            {
                var encryptedKey = keyEncryption.Encrypt(licenseModel.Key);
                licenseModel.Key[0] = encryptedKey[0];
                licenseModel.Key[1] = encryptedKey[1];
                licenseModel.Key[2] = encryptedKey[2];
                licenseModel.Key[3] = encryptedKey[3];
            }
        }

        public void Decode(ILicenseModel licenseModel, bool useEncryption = true)
        {
            // Either the decrypted words or Key itself are turned back into bytes, eight per word,
            // which gives the 32-byte layout that Encode produced.
            byte[] buffer = (this.keyEncryption != null && useEncryption == true ? this.keyEncryption.Decrypt(licenseModel.Key) : licenseModel.Key).SelectMany(x => BitConverter.GetBytes(x)).ToArray();

            //Serial Number
            byte[] serialNumber = new byte[8];
            for (int i = 0; i < serialNumber.Length; i++)
            {
                // Gathers bytes 0, 4, … 28 back into the serial number, in the byte order Encode
                // used.
                serialNumber[i] = BitHelper.Get(buffer[i * 4], 0, 8);
            }
            licenseModel.SerialNumber = BitConverter.ToUInt64(serialNumber, 0);

            #region FirmwareOptions
            foreach (var expression in this.licenseFirmwareOptionsExpressions)
            {
                // Any nonzero bit reads as true, and each decoded value overwrites the model's
                // current one.
                expression.ReadKeyAndAssignToLicenseOptions(licenseModel.FirmwareOptions, buffer, b => b > 0);
            }
            #endregion

            //Runtime
            if (BitHelper.Get(buffer[25], 5, 1) > 0)
            {
                uint dayDiff = BitConverter.ToUInt16(buffer, 5);
                // A stored 0, or a clear presence bit, leaves ExpiryDateRuntimeStandard as it was,
                // so a date that rounds to Start or earlier is not restored.
                if (dayDiff > 0)
                {
                    licenseModel.RuntimeOptions.ExpiryDateRuntimeStandard = dayDiff.ConvertFromRuntimeDays();
                }
            }

            if (BitHelper.Get(buffer[25], 4, 1) > 0)
            {
                // Joins bytes 7 and 9 in the same order Encode split them.
                uint dayDiff = BitConverter.ToUInt16(new byte[] { buffer[7], buffer[9] }, 0);
                if (dayDiff > 0)
                {
                    licenseModel.RuntimeOptions.ExpiryDateRuntimeExtended = dayDiff.ConvertFromRuntimeDays();
                }
            }

            #region OperatingSystemOptions
            foreach (var expression in this.licenseOperatingSystemOptionsExpressions)
            {
                expression.ReadKeyAndAssignToLicenseOptions(licenseModel.OperatingSystemOptions, buffer, b => b > 0);
            }
            #endregion

            #region BusOptions
            foreach (var expression in this.licenseBusOptionsExpressions)
            {
                expression.ReadKeyAndAssignToLicenseOptions(licenseModel.BusOptions, buffer, b => b > 0);
            }
            #endregion

            #region CommunicationControllerOptions
            foreach (var expression in this.licenseCommunicationControllerOptionsExpressions)
            {
                // Each 4-bit field is widened from byte to uint, giving a value from 0 to 15.
                expression.ReadKeyAndAssignToLicenseOptions(licenseModel.CommunicationControllerOptions, buffer, x => x);
            }
            #endregion
        }
    }
}
