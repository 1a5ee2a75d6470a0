/*
 * Attribute carrying nullability flags as a byte array. It may be applied once per class,
 * property, field, event, parameter, return value or generic parameter and is not inherited.
 */
using System;

#nullable enable

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// A single flag is stored as a one-element array, so readers deal with one shape.
        /// </summary>
        public NullableAttribute(byte flags) => NullableFlags = new[] { flags };
        public NullableAttribute(byte[] flags) => NullableFlags = flags;
    }
}
