// Stand-in for ReactiveUI.Validation.Helpers.ReactiveValidationObject (ReactiveUI.Validation is not
// served): a ReactiveObject that reports the messages of its failing validation rules through
// INotifyDataErrorInfo, so a bound control shows them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ReactiveUI;

namespace ReactiveUI.Validation.Helpers
{
    public abstract class ReactiveValidationObject : ReactiveObject, INotifyDataErrorInfo
    {
        private readonly Dictionary<string, string> errors = new();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => errors.Count > 0;

        /// <summary>
        /// The message of the failing rule of one property, or of all properties for a null or
        /// empty name.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return errors.Values.ToList();
            }

            return errors.TryGetValue(propertyName, out var message) ? new[] { message } : Array.Empty<string>();
        }

        /// <summary>
        /// Sets (or with null clears) the message of a property and raises ErrorsChanged when it changes.
        /// </summary>
        internal void SetError(string propertyName, string message)
        {
            errors.TryGetValue(propertyName, out var current);
            if (current == message)
            {
                return;
            }

            if (message == null)
            {
                errors.Remove(propertyName);
            }
            else
            {
                errors[propertyName] = message;
            }

            this.RaisePropertyChanged(nameof(HasErrors));
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }
    }
}
