/*
 * Marker attribute with no members for methods, parameters, properties, delegates and fields.
 */
using System;

namespace Dominio.Properties
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
        AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class ItemNotNullAttribute : Attribute { }
}
