/*
 * Offers the port names from PortUtils.GetPortNames, each shown as its own caption.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;

public class PortNameEditor : ComboEditorBase<string>
{
  protected override ComboItem<string>[] CreateComboItems(ITypeDescriptorContext context)
  {
    // Starts empty, so a null result still yields an empty list rather than null.
    var types = new ComboItem<string>[0];
    var portNames = PortUtils.GetPortNames();

    if (portNames != null)
      types = portNames.Select(portName => 
        new ComboItem<string>(portName, portName)).ToArray();

    return types;
  }
}
