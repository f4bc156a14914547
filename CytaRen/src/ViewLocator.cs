using System;
using Avalonia.Controls;
using Avalonia.Controls.Templates;

namespace CytaRen
{
  /// <summary>
  /// Builds the view of a view model: "XViewModel" becomes "XView", looked up in the view model's
  /// own assembly, so the views of the libraries are found too. View models without such a view
  /// are left to other templates.
  /// </summary>
  public class ViewLocator : IDataTemplate
  {
    public Control? Build(object? data)
    {
      return (Control)Activator.CreateInstance(ViewType(data!)!)!;
    }

    public bool Match(object? data)
    {
      return data != null && data.GetType().Name.EndsWith("ViewModel") && ViewType(data) != null;
    }

    private static Type? ViewType(object data)
    {
      return data.GetType().Assembly.GetType(data.GetType().FullName!.Replace("ViewModel", "View"));
    }
  }
}
