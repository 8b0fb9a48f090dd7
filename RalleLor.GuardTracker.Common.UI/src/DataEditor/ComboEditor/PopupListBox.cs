/*
 * Exposes the list's measured row height so the drop-down can size itself.
 */
using DevExpress.XtraEditors;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;

internal class PopupListBox : ListBoxControl
{
  public int CalculatedItemHeight => ViewInfo.ItemHeight;
}
