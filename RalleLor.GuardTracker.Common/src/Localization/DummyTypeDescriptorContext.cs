using System;
using System.ComponentModel;

namespace RalleLor.GuardTracker.Common.Localization
{
    /// <summary>
    /// A type descriptor context with no container, instance or property, for calling type converters
    /// outside of a property grid.
    /// </summary>
    public class DummyTypeDescriptorContext : ITypeDescriptorContext
    {
        public static readonly DummyTypeDescriptorContext Instance = new DummyTypeDescriptorContext();

        public IContainer Container => null;

        object ITypeDescriptorContext.Instance => null;

        public PropertyDescriptor PropertyDescriptor => null;

        public bool OnComponentChanging() => false;

        public void OnComponentChanged()
        {
        }

        public object GetService(Type serviceType) => null;
    }
}
