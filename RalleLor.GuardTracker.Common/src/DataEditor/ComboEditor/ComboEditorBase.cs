/*
 * Drives a property-grid drop-down: subclasses supply the choices as ComboItem values, and
 * EditValue shows them in a borderless list. It preselects the item equal to the current value and
 * returns a new value only when the pick differs. GetOldEditValue, AreEditValuesEquals and
 * GetNewValue are the hooks that map between the stored property value and the item type T.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.DataEditor.ComboEditor
{
    public abstract class ComboEditorBase<T> :
        UITypeEditor
    {
        protected abstract ComboItem<T>[] CreateComboItems(ITypeDescriptorContext context);

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object oldValue)
        {
            var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            var oldEditValue = GetOldEditValue(oldValue);
            var items = CreateComboItems(context);
            // When CreateComboItems returns null, nothing is preselected and the list is shown
            // empty.
            var selectedItem =
                (items == null) ? null :
                    items.FirstOrDefault(item => AreEditValuesEquals(oldEditValue, item.Value));

            // Starts from oldValue, so closing without a selection or picking the same value
            // leaves the property unchanged.
            var newValue = oldValue;

            using (var lb = CreateDropDownList(editorService, items, selectedItem))
            {
                // DropDownControl blocks until the drop-down closes; the Click handler attached in
                // CreateDropDownList closes it as soon as an item is clicked.
                editorService.DropDownControl(lb);
                if (lb.SelectedItem != null)
                {
                    var newEditValue = ((ComboItem<T>)lb.SelectedItem).Value;
                    if (!AreEditValuesEquals(oldEditValue, newEditValue))
                        newValue = GetNewValue(context, oldValue, newEditValue);
                }
            }

            return newValue;
        }

        protected virtual bool AreEditValuesEquals(T oldValue, T newValue)
        {
            return Equals(oldValue, newValue);
        }

        protected virtual T GetOldEditValue(object oldValue)
        {
            // Direct cast: oldValue must already be a T, or null when T is a reference type,
            // unless a subclass overrides this mapping.
            return (T)oldValue;
        }

        protected virtual object GetNewValue(ITypeDescriptorContext context, object oldValue, T newEditValue)
        {
            return newEditValue;
        }

        private static ListBoxControl CreateDropDownList(
            IWindowsFormsEditorService editorService,
            ComboItem<T>[] items,
            ComboItem<T> selectedItem)
        {
            PopupListBox lb = new PopupListBox();

            if (items != null)
            {
                lb.Items.AddRange(items);
                lb.SelectedItem = selectedItem;
            }

            lb.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // The height covers at most ten rows: 25 items give 10 times the item height, 3 items
            // give 3 times, and an empty list gives zero height.
            int lbItemsToShow = System.Math.Min(lb.ItemCount, 10);
            lb.Size = new System.Drawing.Size(lb.ClientSize.Width, lbItemsToShow * lb.CalculatedItemHeight);
            lb.Click += (sender, args) => editorService.CloseDropDown();

            return lb;
        }
    }
}
