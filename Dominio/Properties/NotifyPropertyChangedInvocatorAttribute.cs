/*
 * Method attribute with an optional parameter name: the parameterless constructor leaves
 * ParameterName null, and the other constructor stores the given name.
 */
using System;

namespace Dominio.Properties
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute() { }
        public NotifyPropertyChangedInvocatorAttribute([NotNull] string parameterName)
        {
            ParameterName = parameterName;
        }

        [CanBeNull] public string ParameterName { get; }
    }
}
