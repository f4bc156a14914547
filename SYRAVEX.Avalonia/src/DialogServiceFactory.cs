/*
 * Creates a new DialogService, bound to the given DialogHost identifier, on every call.
 */
namespace SYRAVEX.Avalonia
{
    public class DialogServiceFactory : IDialogServiceFactory
    {
        public IDialogService Create(string dialogHostIdentifier)
        {
            return new DialogService(dialogHostIdentifier);
        }
    }
}
