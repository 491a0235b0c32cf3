/*
 * Marker attribute with no members that applies only to parameters.
 */
using System;

namespace Dominio.Properties
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute { }
}
