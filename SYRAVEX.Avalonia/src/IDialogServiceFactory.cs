namespace SYRAVEX.Avalonia
{
    public interface IDialogServiceFactory
    {
        /// <summary>
        /// A dialog service that shows its dialogs in the DialogHost with this Identifier.
        /// </summary>
        IDialogService Create(string dialogHostIdentifier);
    }
}
