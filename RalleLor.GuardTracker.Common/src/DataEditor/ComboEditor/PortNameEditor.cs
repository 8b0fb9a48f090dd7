/*
 * Offers the names that PortUtils.GetPortNames returns as drop-down choices, each shown by its own
 * text.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.DataEditor.ComboEditor
{
    public class PortNameEditor :
        ComboEditorBase<string>
    {
        protected override ComboItem<string>[] CreateComboItems(ITypeDescriptorContext context)
        {
            // Starts empty so that a null port list yields an empty drop-down rather than a null
            // array.
            var items = new ComboItem<string>[0];
            var portNames = PortUtils.GetPortNames();
            if (portNames != null)
                items = (from portName in portNames
                         select new ComboItem<string>(portName, portName)).ToArray();
            return items;
        }
    }
}
