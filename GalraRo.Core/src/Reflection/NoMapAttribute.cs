/*
 * Marks a property or field to be left out of mapping, with an optional string carried in
 * NoMapValue.
 */
using System;

namespace GalraRo.Core.Reflection
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NoMapAttribute : Attribute
    {
        public NoMapAttribute()
        { }

        public NoMapAttribute(string noMapValue)
        {
            NoMapValue = noMapValue;
        }

        public string NoMapValue { get; set; }
    }
}
