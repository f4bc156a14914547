/*
 * A view contract whose only member shows a dialog with a nullable result.
 */
using CytaRen.ViewModels;


namespace CytaRen
{
  public interface IMainView
  {
    bool? ShowDialog();
  }
}
