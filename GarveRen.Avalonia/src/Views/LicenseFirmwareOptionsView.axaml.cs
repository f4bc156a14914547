/*
 * Code-behind for a user control; constructing it loads its XAML-defined layout through
 * AvaloniaXamlLoader.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using Avalonia.Layout;
using Avalonia.Media;

namespace GarveRen.Avalonia.Views
{
	public partial class LicenseFirmwareOptionsView : UserControl
	{
		public LicenseFirmwareOptionsView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Child controls declared in the markup exist only after this load runs.
		/// </summary>
		private void InitializeComponent()
		{ AvaloniaXamlLoader.Load(this); }
		
	}
}
