/*
 * Exposes the row height the list box has calculated, which ComboEditorBase uses to size its
 * drop-down.
 */
using DevExpress.XtraEditors;

namespace RalleLor.GuardTracker.Common.DataEditor.ComboEditor
{
    class PopupListBox :
        ListBoxControl
    {
        public int CalculatedItemHeight
        {
            get { return ViewInfo.ItemHeight; }
        }
    }
}
