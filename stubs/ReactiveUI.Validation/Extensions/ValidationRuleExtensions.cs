// Stand-in for ReactiveUI.Validation's ValidationRule extension (ReactiveUI.Validation is not served):
// re-checks the property on each change and reports the message while the check fails.
using System;
using System.Linq.Expressions;
using ReactiveUI.Validation.Helpers;

namespace ReactiveUI.Validation.Extensions
{
    public static class ValidationRuleExtensions
    {
        public static IDisposable ValidationRule<TViewModel, TViewModelProp>(
            this TViewModel viewModel,
            Expression<Func<TViewModel, TViewModelProp>> viewModelProperty,
            Func<TViewModelProp, bool> isPropertyValid,
            string message)
            where TViewModel : ReactiveValidationObject
        {
            var propertyName = ((MemberExpression)viewModelProperty.Body).Member.Name;
            return viewModel.WhenAnyValue(viewModelProperty)
                .Subscribe(value => viewModel.SetError(propertyName, isPropertyValid(value) ? null : message));
        }
    }
}
