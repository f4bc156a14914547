/*
 * Reads or writes the property that a lambda such as x => x.Os names, through reflection, so a
 * selector can be stored as data and used in both directions.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace GarveRen.Core
{
    public static class ExpressionHelper
    {
        public static void SetPropertyValue<T, TValue>(T target, Expression<Func<T, TValue>> memberSelector, TValue value)
        {
            // Only a plain property access works here; any other body, such as a field access or a
            // converted expression, makes the set do nothing.
            if (memberSelector.Body is MemberExpression memberSelectorExpression)
            {
                if (memberSelectorExpression.Member is PropertyInfo property)
                {
                    property.SetValue(target, value, null);
                }
            }
        }

        public static TValue GetPropertyValue<T, TValue>(this T target, Expression<Func<T, TValue>> memberSelector)
        {
            if (memberSelector.Body is MemberExpression memberSelectorExpression)
            {
                if (memberSelectorExpression.Member is PropertyInfo property)
                {
                    return (TValue)property.GetValue(target, null);
                }
            }

            // Reached when the selector is not a plain property access.
            return default;
        }
    }
}
