/*
 * Picks a data template for a firmware slot from templates supplied in XAML under the keys
 * "Active", "Empty" and "NotActive".
 */
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Metadata;
using CytaRen.Core;

namespace CytaRen.Views;

internal class FirmwareSlotTemplateSelector : IDataTemplate
{
	[Content]
	public Dictionary<string, IDataTemplate> AvailableTemplates { get; } = new Dictionary<string, IDataTemplate>();

	public Control? Build(object? param)
	{
		if (param is not FlexCardFirmwareSlot slot)
		{
			throw new ArgumentNullException(nameof(param));
		}
		else
		{
			// Active is checked first, so a slot that is both active and empty gets the Active
			// template; a missing key throws KeyNotFoundException.
			if (slot.Active)
			{
				return AvailableTemplates["Active"].Build(param!);
			}
			else if (slot.IsEmpty)
			{
				return AvailableTemplates["Empty"].Build(param!);
			}
			else
			{
				return AvailableTemplates["NotActive"].Build(param!);
			}
		}
	}

	public bool Match(object? data)
	{
		return data is FlexCardFirmwareSlot;
	}
}
