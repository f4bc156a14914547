/*
 * Builds a one-line summary of a license. Each option group with something enabled becomes a
 * "Label: a, b;" section, assembled in a shared subText buffer that the local helpers append to
 * with comma separators, and that each group clears after copying it into text. Groups appear in a
 * fixed order: Firmware, Runtime, Bus, Operating System, Communication Controller. The final
 * semicolon is trimmed, so sections join with no space, as in "Firmware: Os, Xcp;Bus: CANFD". When
 * onlyRuntimeOptions is set, only the Runtime group is written.
 */
using System;
using System.Text;

namespace GarveRen.Core
{
    public class Humanizer
    {
        public static string HumanizeOptions(ILicenseModel model, bool onlyRuntimeOptions = false)
        {
            StringBuilder text = new StringBuilder();
            StringBuilder subText = new StringBuilder();

            // Adds the name only for true flags and puts ", " before it when subText already holds
            // an entry; a null name appends an empty entry, but the separator is still added
            // before it.
            void Print(bool enabled, string name)
            {
                if(enabled)
                {
                    if(subText.Length > 0)
                    {
                        subText.Append(", ");
                    }
                    subText.Append(name ?? "");
                }
            }

            void PrintDatetime(DateTime? value, string name)
            {
                if (value.HasValue)
                {
                    if (subText.Length > 0)
                    {
                        subText.Append(", ");
                    }
                    // The equality is exact, so only a value equal to LifeTime (midnight of its
                    // Date) prints "LifeTime"; any other value uses the culture's short date
                    // pattern ("d").
                    subText.Append(value == DateTimeHelper.LifeTime ? name + ": LifeTime" : $"{name}: {value:d}");
                }
            }

            void PrintValue(uint value, string name)
            {
                // Zero counts are left out, so a controller group whose counts are all zero
                // produces no section.
                if (value > 0)
                {
                    if (subText.Length > 0)
                    {
                        subText.Append(", ");
                    }
                    subText.Append($"{value} {name}");
                }
            }

            // A null group is skipped instead of being read.
            if (model.FirmwareOptions is not null && !onlyRuntimeOptions)
            {
                Print(model.FirmwareOptions.Os, nameof(model.FirmwareOptions.Os));
                Print(model.FirmwareOptions.Logging, nameof(model.FirmwareOptions.Logging));
                Print(model.FirmwareOptions.RemainingBusSimulation, "RBS");
                Print(model.FirmwareOptions.Gateway, nameof(model.FirmwareOptions.Gateway));
                Print(model.FirmwareOptions.Analyzing, nameof(model.FirmwareOptions.Analyzing));
                Print(model.FirmwareOptions.Control, nameof(model.FirmwareOptions.Control));
                Print(model.FirmwareOptions.Driver, nameof(model.FirmwareOptions.Driver));
                Print(model.FirmwareOptions.Xcp, nameof(model.FirmwareOptions.Xcp));
                Print(model.FirmwareOptions.MCPU, nameof(model.FirmwareOptions.MCPU));

                // An empty subText means nothing in the group was enabled, so no label is written
                // and there is nothing to clear.
                if (subText.Length > 0)
                {
                    text.Append($"Firmware: {subText};");
                    subText.Clear();
                }
            }
            // Runtime is the only group that onlyRuntimeOptions does not suppress.
            if (model.RuntimeOptions is not null)
            {
                PrintDatetime(model.RuntimeOptions.ExpiryDateRuntimeStandard, "Standard");
                PrintDatetime(model.RuntimeOptions.ExpiryDateRuntimeExtended, "Extended");
                if (subText.Length > 0)
                {
                    text.Append($"Runtime: {subText};");
                    subText.Clear();
                }
            }

            if (model.BusOptions is not null && !onlyRuntimeOptions)
            {
                Print(model.BusOptions.FlexRay, "Flexray");
                Print(model.BusOptions.CANFD, nameof(model.BusOptions.CANFD));
                Print(model.BusOptions.Ethernet, nameof(model.BusOptions.Ethernet));
                if (subText.Length > 0)
                {
                    text.Append($"Bus: {subText};");
                    subText.Clear();
                }
            }

            if (model.OperatingSystemOptions is not null && !onlyRuntimeOptions)
            {
                Print(model.OperatingSystemOptions.Windows, nameof(model.OperatingSystemOptions.Windows));
                Print(model.OperatingSystemOptions.Linux, nameof(model.OperatingSystemOptions.Linux));
                Print(model.OperatingSystemOptions.Xenomai, nameof(model.OperatingSystemOptions.Xenomai));
                Print(model.OperatingSystemOptions.LabView, nameof(model.OperatingSystemOptions.LabView));
                if (subText.Length > 0)
                {
                    text.Append($"Operating System: {subText};");
                    subText.Clear();
                }
            }

            if (model.CommunicationControllerOptions is not null && !onlyRuntimeOptions)
            {
                PrintValue(model.CommunicationControllerOptions.FlexRay, nameof(model.CommunicationControllerOptions.FlexRay));
                PrintValue(model.CommunicationControllerOptions.FlexRaySelfSync, "FlexRay SelfSync");
                PrintValue(model.CommunicationControllerOptions.CAN, nameof(model.CommunicationControllerOptions.CAN));

                if (subText.Length > 0)
                {
                    text.Append($"Communication Controller: {subText};");
                    subText.Clear();
                }
            }


            if (text.Length > 0)
            {
                // Drops the trailing ";" of the last section; an empty result stays empty.
                text.Remove(text.Length - 1, 1);
            }

            return text.ToString();
        }
    }
}
