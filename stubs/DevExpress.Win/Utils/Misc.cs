// Stand-in for small DevExpress namespaces: DevExpress.Utils.Win.IPopupControl, DevExpress.Utils.Serializing
// and namespaces the code imports without taking a type from them.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Win
{
    public interface IPopupControl
    {
        Form PopupWindow { get; }
    }
}

namespace DevExpress.Utils.Serializing
{
    public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute
    {
        public XtraSerializablePropertyAttribute() : this(XtraSerializationVisibility.Visible) { }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) { Visibility = visibility; }
        public XtraSerializationVisibility Visibility { get; }
    }
}

// A namespace with no public type does not exist for a referencing assembly; these keep the imported ones.
namespace DevExpress.Data.Utils { public static class NamespaceAnchor { } }
namespace DevExpress.Utils.Animation { public static class NamespaceAnchor { } }
namespace DevExpress.Utils.Drawing.Animation { public static class NamespaceAnchor { } }
namespace DevExpress.Utils.ToolTip { public static class NamespaceAnchor { } }
namespace DevExpress.XtraGrid.Filter { public static class NamespaceAnchor { } }
