/*
 * Marks a method that raises PropertyChanged for the property named by its argument (an annotation for code
 * analysis; it changes nothing at run time). Used by the dashboard tiles.
 */
using System;

namespace Cyriren.Wpf.Annotations
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
