using ReactiveUI;

namespace SYRAVEX.Avalonia.ViewModels
{
    /// <summary>
    /// Base of the view models; a ReactiveObject, so subclasses raise change notification.
    /// </summary>
    public class ViewModelBase : ReactiveObject
    {
    }
}
