/*
 * Marker attribute with no members that can be put on methods, parameters, properties, delegates,
 * fields, events, classes, interfaces and generic parameters.
 */
using System;

namespace Dominio.Properties
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
        AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Class |
        AttributeTargets.Interface | AttributeTargets.GenericParameter)]
    public sealed class NotNullAttribute : Attribute { }
}
