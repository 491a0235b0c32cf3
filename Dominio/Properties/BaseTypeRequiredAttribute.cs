/*
 * Attribute for classes, allowed several times, that stores a required base type; it is itself
 * marked as requiring Attribute.
 */
using System;

namespace Dominio.Properties
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        public BaseTypeRequiredAttribute([NotNull] Type baseType)
        {
            BaseType = baseType;
        }
        [NotNull] public Type BaseType { get; }
    }
}
