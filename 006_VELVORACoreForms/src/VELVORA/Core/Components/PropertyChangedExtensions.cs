using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace VELVORA.Core.Components
{
    /// <summary>
    /// Raises PropertyChanged with the name of a property given as a lambda, so that renaming the
    /// property renames the notification too.
    /// </summary>
    public static class PropertyChangedExtensions
    {
        /// <summary>
        /// The name of the property in an expression like <c>() => Name</c>.
        /// </summary>
        public static string GetPropertyName<T>(this object source, Expression<Func<T>> property)
        {
            return GetMember(property.Body).Member.Name;
        }

        /// <summary>
        /// Raises the handler for the property of an expression like <c>() => this.Name</c>; the
        /// object the property is read from is the sender.
        /// </summary>
        public static void Raise<T>(this PropertyChangedEventHandler handler, Expression<Func<T>> property)
        {
            var member = GetMember(property.Body);
            var sender = member.Expression is ConstantExpression constant ? constant.Value : null;
            handler?.Invoke(sender, new PropertyChangedEventArgs(member.Member.Name));
        }

        /// <summary>
        /// Raises the PropertyChanged event of the source for the property of an expression like
        /// <c>x => x.Name</c>.
        /// </summary>
        public static void RaisePropertyChanged<T, TProperty>(this T source, Expression<Func<T, TProperty>> property)
            where T : INotifyPropertyChanged
        {
            RaisePropertyChanged(source, GetMember(property.Body).Member.Name);
        }

        /// <summary>
        /// Raises the PropertyChanged event of the source. The event's delegate is read from the
        /// field that backs it in the class that declares it.
        /// </summary>
        public static void RaisePropertyChanged(this INotifyPropertyChanged source, string propertyName)
        {
            for (var type = source.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(nameof(INotifyPropertyChanged.PropertyChanged), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field?.GetValue(source) is PropertyChangedEventHandler handler)
                {
                    handler(source, new PropertyChangedEventArgs(propertyName));
                    return;
                }
            }
        }

        private static MemberExpression GetMember(Expression body)
        {
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }
            return (MemberExpression)body;
        }
    }
}
