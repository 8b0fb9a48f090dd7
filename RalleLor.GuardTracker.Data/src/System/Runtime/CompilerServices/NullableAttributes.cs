/*
 * Declares internal versions of the nullable annotation attributes in the
 * System.Runtime.CompilerServices namespace. NullableAttribute holds flag bytes, given either as
 * one value or as an array, while NullableContextAttribute holds a single default flag for its
 * scope.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
                    AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// The single byte is wrapped in a one-element array, so this form reads the same as the
        /// array form.
        /// </summary>
        public NullableAttribute(byte value) => NullableFlags = new byte[] { value };
        public NullableAttribute(byte[] value) => NullableFlags = value;
    }

    /// <summary>Specifies the default nullable context used by all elements in its scope.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method |
                    AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;

        public NullableContextAttribute(byte value) => Flag = value;
    }
}
