/*
 * Attribute for properties, fields and parameters, allowed several times, that stores a name
 * string read back through Name.
 */
using System;

namespace Dominio.Properties
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = true)]
    public sealed class ValueProviderAttribute : Attribute
    {
        public ValueProviderAttribute([NotNull] string name)
        {
            Name = name;
        }
        [NotNull] public string Name { get; }
    }
}
