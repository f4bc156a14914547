/*
 * Code-behind for an Avalonia user control that builds its content from paired XAML markup when
 * constructed.
 */
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Styling;

using global::Avalonia;

namespace GarveRen.Avalonia.Views {
  public partial class LicenseRuntimeOptionsView : UserControl {
 public LicenseRuntimeOptionsView() {
  this.InitializeComponent();
 }
 /// <summary>
 /// Populates this control from its matching XAML file through Avalonia's runtime loader.
 /// </summary>
 private void InitializeComponent() {
  global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
 }
}
}
