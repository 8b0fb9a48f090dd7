/*
 * Builds drop-down choices from the extension boards that ExtBoardProvider reports for the edited
 * device's type, modification and firmware version. Each choice is labeled with its
 * ConvertToString text.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.DataEditor.ComboEditor
{
    public class ExtBoardEditor :
        ComboEditorBase<ExtBoard>
    {
        protected override ComboItem<ExtBoard>[] CreateComboItems(ITypeDescriptorContext context)
        {
            // All three filter values are read from the device when the drop-down opens, so the
            // list follows its current settings.
            var device = (IDevice)context.Instance;
            var extBoards = 
                ExtBoardProvider.GetSupportedExtBoards(device.DeviceType, device.DeviceModification, device.FirmwareVersion);

            return (from extBoard in extBoards
                    select new ComboItem<ExtBoard>(
                                  extBoard,
                                  extBoard.ConvertToString())).ToArray();
        }
    }
}
