/*
 * Marker attribute with no members for interfaces, classes and structs.
 */
using System;

namespace Dominio.Properties
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute { }
}
