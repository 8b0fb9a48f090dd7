/*
 * Offers the extension boards supported by the edited device's type, modification and firmware
 * version, each captioned by ConvertToString; changing any of those three properties can change
 * this list.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor
{
  public class ExtBoardEditor : ComboEditorBase<ExtBoard>
  {
    protected override ComboItem<ExtBoard>[] CreateComboItems(ITypeDescriptorContext context)
    {
      // context.Instance must be an IDevice, or the cast throws.
      var device = (IDevice)context.Instance;
      var types = ExtBoardProvider.GetSupportedExtBoards(device.DeviceType, device.DeviceModification, 
        device.FirmwareVersion);

      return types.Select(extBoard => 
        new ComboItem<ExtBoard>(extBoard, extBoard.ConvertToString())).ToArray();
    }
  }
}
