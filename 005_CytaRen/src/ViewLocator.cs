using Avalonia.Controls;
using Avalonia.Controls.Templates;

namespace CytaRen
{
  /// <summary>
  /// Builds the view of a view model: "XViewModel" becomes "XView", looked up in the view model's
  /// own assembly, so the views of the libraries are found too.
  /// </summary>
  public class ViewLocator : IDataTemplate
  {
    public Control? Build(object? data)
    {
      var name = data!.GetType().FullName!.Replace("ViewModel", "View");
      var type = data.GetType().Assembly.GetType(name);

      if (type != null)
      {
        return (Control)System.Activator.CreateInstance(type)!;
      }

      return new TextBlock { Text = "Not Found: " + name };
    }

    public bool Match(object? data)
    {
      return data != null && data.GetType().Name.EndsWith("ViewModel");
    }
  }
}
