using DevExpress.Utils;

namespace RalleLor.GuardTracker.Client.Utils.ObjectVirtualization
{
    /// <summary>
    /// A grid column descriptor that supplies a tooltip for the row item under the mouse.
    /// </summary>
    internal interface IToolTipSource
    {
        SuperToolTip GetToolTip(object item);
    }
}
