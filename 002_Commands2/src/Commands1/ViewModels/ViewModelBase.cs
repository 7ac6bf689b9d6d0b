/*
 * Raises INotifyPropertyChanged for view models. Derived classes call OnPropertyChanged with a
 * name, or the extension methods turn a lambda such as m => m.Tasks into the name "Tasks" and pass
 * it on, so renaming a property cannot leave a stale string behind.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Commands1.ViewModels
{
    /// <summary>
    /// INotifyPropertyChanged support for view models.
    /// </summary>    
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            // With no subscriber attached the event is null, and the call is skipped.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public static class ViewModelExtension
    {
        /// <summary>
        /// Helper method for ViewModels to raise an PropertyChanged event via an extension
        /// method like this.OnPropertyChanged(m => m.SomeProperty)
        /// </summary>
        public static void OnPropertyChanged<T, TProperty>(this T observableBase, Expression<Func<T, TProperty>> expression) where T : ViewModelBase
        {
            observableBase.OnPropertyChanged(observableBase.GetPropertyName(expression));
        }

        /// <summary>
        /// Get name of type's property
        /// </summary>
        public static string GetPropertyName<T, TProperty>(this T owner, Expression<Func<T, TProperty>> expression)
        {
            // A lambda over a reference-type property arrives as a plain member access; a
            // value-type property read as object arrives wrapped in a conversion node, which is
            // unwrapped below.
            var memberExpression = expression.Body as MemberExpression;

            if (memberExpression == null)
            {
                var unaryExpression = expression.Body as UnaryExpression;

                if (unaryExpression == null)
                {
                    // Any other body, such as a method call or a constant, is rejected.
                    throw new NotImplementedException();
                }

                memberExpression = unaryExpression.Operand as MemberExpression;

                if (memberExpression == null)
                {
                    throw new NotImplementedException();
                }
            }

            return memberExpression.Member.Name;
        }
    }
}
