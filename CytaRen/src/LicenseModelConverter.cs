/*
 * Turns a license model into display text or a flag for UI bindings. The binding parameter picks
 * one option group, and the static tables map each option's label to an expression that reads it
 * from that group. Humanize walks one table, keeps the options a filter accepts and joins their
 * labels with commas. Convert then clears the flag if the model has that group disabled, and
 * returns the text or the flag depending on the target type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Text;
using Avalonia.Data;
using Avalonia.Data.Converters;
using GarveRen.Core;

namespace CytaRen
{
    public class LicenseModelConverter : IValueConverter
    {
        /// <summary>
        /// Boolean firmware options keyed by label. An option is listed when its value is true.
        /// </summary>
        private static readonly Dictionary<string, Expression<Func<ILicenseFirmwareOptions, bool>>> licenseFirmwareOptionsExpressions;
        /// <summary>
        /// Runtime expiry dates keyed by label. An option is listed only when it has a date.
        /// </summary>
        private static readonly Dictionary<string, Expression<Func<ILicenseRuntimeOptions, DateTime?>>> licenseRuntimeOptionsExpressions;
        private static readonly Dictionary<string, Expression<Func<ILicenseOperatingSystemOptions, bool>>> licenseOperatingSystemOptionsExpressions;
        private static readonly Dictionary<string, Expression<Func<ILicenseBusOptions, bool>>> licenseBusOptionsExpressions;
        /// <summary>
        /// Communication controller counts keyed by label. An option is listed when its count is
        /// not zero.
        /// </summary>
        private static readonly Dictionary<string, Expression<Func<ILicenseCommunicationControllerOptions, uint>>> licenseCommunicationControllerOptionsExpressions;

        /// <summary>
        /// Fills every table once, before first use. Each key is the label shown to the user, so it
        /// can differ from the property name, as "RBS" does for RemainingBusSimulation.
        /// </summary>
        static LicenseModelConverter()
        {
            licenseFirmwareOptionsExpressions = new Dictionary<string, Expression<Func<ILicenseFirmwareOptions, bool>>>();
            licenseRuntimeOptionsExpressions = new Dictionary<string, Expression<Func<ILicenseRuntimeOptions, DateTime?>>>();
            licenseOperatingSystemOptionsExpressions = new Dictionary<string, Expression<Func<ILicenseOperatingSystemOptions, bool>>>();
            licenseBusOptionsExpressions = new Dictionary<string, Expression<Func<ILicenseBusOptions, bool>>>();
            licenseCommunicationControllerOptionsExpressions = new Dictionary<string, Expression<Func<ILicenseCommunicationControllerOptions, uint>>>();

            licenseFirmwareOptionsExpressions["Os"] = f => f.Os;
            licenseFirmwareOptionsExpressions["Logging"] = f => f.Logging;
            licenseFirmwareOptionsExpressions["RBS"] = f => f.RemainingBusSimulation;
            licenseFirmwareOptionsExpressions["Gateway"] = f => f.Gateway;
            licenseFirmwareOptionsExpressions["Analyzing"] = f => f.Analyzing;
            licenseFirmwareOptionsExpressions["Control"] = f => f.Control;
            licenseFirmwareOptionsExpressions["Driver"] = f => f.Driver;
            licenseFirmwareOptionsExpressions["Xcp"] = f => f.Xcp;
            licenseFirmwareOptionsExpressions["MCPU"] = f => f.MCPU;

            licenseRuntimeOptionsExpressions["Standard"] = f => f.ExpiryDateRuntimeStandard;
            licenseRuntimeOptionsExpressions["Extended"] = f => f.ExpiryDateRuntimeExtended;

            licenseOperatingSystemOptionsExpressions["Windows"] = f => f.Windows;
            licenseOperatingSystemOptionsExpressions["Xenomai"] = f => f.Xenomai;
            licenseOperatingSystemOptionsExpressions["Linux"] = f => f.Linux;
            licenseOperatingSystemOptionsExpressions["LabView"] = f => f.LabView;

            licenseBusOptionsExpressions["Flexray-IF"] = f => f.FlexRay;
            licenseBusOptionsExpressions["CANFD-IF"] = f => f.CANFD;
            licenseBusOptionsExpressions["Ethernet-IF"] = f => f.Ethernet;

            licenseCommunicationControllerOptionsExpressions["FlexRay"] = f => f.FlexRay;
            licenseCommunicationControllerOptionsExpressions["CAN"] = f => f.CAN;
            licenseCommunicationControllerOptionsExpressions["FlexRay SelfSync"] = f => f.FlexRaySelfSync;
        }

        /// <summary>
        /// Returns the joined labels and whether any option passed shouldSet. A null options object
        /// gives an empty string and false. For example, if only Os and Logging are true, the
        /// result is ("Os, Logging", true).
        /// </summary>
        private static (string, bool) Humanize<TModelOption, TValue>(TModelOption licenseModelOptions, IDictionary<string, Expression<Func<TModelOption, TValue>>> dictionary, Func<TValue, bool> shouldSet, Func<TValue, string, string> convert)
        {
            if (licenseModelOptions != null)
            {
                StringBuilder optionStringBuilder = new StringBuilder();
                bool containedEnabledOptions = false;
                foreach (var option in dictionary)
                {
                    // Reads the option's value through the property expression stored in the
                    // table.
                    var value = licenseModelOptions.GetPropertyValue(option.Value);
                    if (shouldSet(value))
                    {
                        containedEnabledOptions = true;

                        // Adds a separator only between items, so the text has no leading comma.
                        if (optionStringBuilder.Length > 0)
                        {
                            optionStringBuilder.Append(", ");
                        }

                        optionStringBuilder.Append(convert(value, option.Key));
                    }
                }

                return (optionStringBuilder.ToString(), containedEnabledOptions);
            }

            return (string.Empty, false);
        }

        /// <summary>
        /// Accepts only an ILicenseModel with a string or bool target type. Any other input gives a
        /// BindingNotification error. An unknown parameter leaves the result as an empty string and
        /// false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            (string, bool) result = (string.Empty, false);

            if (value is ILicenseModel licenseModel)
            {
                switch (parameter as string)
                {
                    case "FirmwareOptions":
                        result = Humanize(licenseModel.FirmwareOptions, licenseFirmwareOptionsExpressions,
                            b => b, (b, s) => s);
                        // Even when options are set, the flag is false if the group is disabled on
                        // the model. The text is kept either way.
                        result.Item2 &= licenseModel.FirmwareOptionsEnabled;
                        break;
                    case "BusOptions":
                        result = Humanize(licenseModel.BusOptions, licenseBusOptionsExpressions,
                            b => b, (b, s) => s);
                        result.Item2 &= licenseModel.BusOptionsEnabled;
                        break;
                    case "RuntimeOptions":
                        result = Humanize(licenseModel.RuntimeOptions, licenseRuntimeOptionsExpressions,
                            b => b.HasValue, (b, s) => b.Value == DateTimeHelper.LifeTime ? $"{s}: Lifetime" : $"{s}: {b.Value:d}");
                        result.Item2 &= licenseModel.RuntimeOptionsEnabled;
                        break;
                    case "CommunicationControllerOptions":
                        result = Humanize(licenseModel.CommunicationControllerOptions, licenseCommunicationControllerOptionsExpressions,
                            b => b != 0, (b, s) => $"{s}: {b}");
                        result.Item2 &= licenseModel.CommunicationControllerOptionsEnabled;
                        break;
                    case "OperatingSystemOptions":
                        result = Humanize(licenseModel.OperatingSystemOptions, licenseOperatingSystemOptionsExpressions,
                            b => b, (b, s) => s);
                        result.Item2 &= licenseModel.OperatingSystemOptionsEnabled;
                        break;
                }

                if (targetType == typeof(string))
                {
                    return result.Item1;
                }

                if (targetType == typeof(bool))
                {
                    return result.Item2;
                }
            }

            return new BindingNotification(new InvalidCastException(), BindingErrorType.Error);
        }

        /// <summary>
        /// Only one-way bindings are supported, because converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
