// Replacement of the XPO mapping attributes (DevExpress.Xpo: NonPersistent, DeferredDeletion,
// OptimisticLocking, Association, Aggregated, Size, Indexed, Delayed, ValueConverter), written for
// this tree. Only the forms the tree uses.
using System;

namespace DevExpress.Xpo
{
    /// <summary>A class (or property) with this attribute gets no table (or column).</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = false)]
    public sealed class NonPersistentAttribute : Attribute
    {
    }

    /// <summary>
    /// Accepted for the tree's classes, which all say false: a deleted object's rows are removed
    /// at commit. This replacement keeps no GCRecord column, so true is not supported.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class DeferredDeletionAttribute : Attribute
    {
        public DeferredDeletionAttribute(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; }
    }

    /// <summary>false: the class's table has no OptimisticLockField and changes are never checked.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class OptimisticLockingAttribute : Attribute
    {
        public OptimisticLockingAttribute(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; }
    }

    /// <summary>
    /// Marks one end of an association: a reference (the "one" end) or an XPCollection getter.
    /// Unnamed: the pair is found by the two classes involved.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AssociationAttribute : Attribute
    {
    }

    /// <summary>The referenced object (or the collection's items) is deleted with its owner.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AggregatedAttribute : Attribute
    {
    }

    /// <summary>Length of a string column; Unlimited (-1) makes it a text column.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SizeAttribute : Attribute
    {
        public const int Unlimited = -1;

        public SizeAttribute(int size)
        {
            Size = size;
        }

        public int Size { get; }
    }

    /// <summary>The column gets an index named i&lt;Column&gt;_&lt;Table&gt;.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IndexedAttribute : Attribute
    {
    }

    /// <summary>
    /// A reference loaded on first GetDelayedPropertyValue; until then only the stored key is kept.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DelayedAttribute : Attribute
    {
    }

    /// <summary>The property is stored through a Metadata.ValueConverter.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValueConverterAttribute : Attribute
    {
        public ValueConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }

        public Type ConverterType { get; }
    }
}
