/*
 * Shows a drop-down list of ComboItem<T> entries for a property and turns the user's pick into the
 * new property value. EditValue converts the current value with GetOldEditValue and preselects the
 * first item equal to it under AreEditValuesEquals. After the drop-down closes, it returns
 * GetNewValue only when the picked value differs; in every other case the old value comes back
 * unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor
{
  public abstract class ComboEditorBase<T> : UITypeEditor
  {
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.DropDown;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object oldValue)
    {
      var editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));

      var oldEditValue = GetOldEditValue(oldValue);
      
      var comboItems = CreateComboItems(context);
      // A null item array leaves nothing preselected.
      var selectedItem = comboItems?.FirstOrDefault(item => AreEditValuesEquals(oldEditValue, item.Value));

      using (var dropDownControl = CreateDropDownList(editorService, comboItems, selectedItem))
      {
        editorService.DropDownControl(dropDownControl);

        // With no selection, for example when the list was empty, the old value is kept.
        if (dropDownControl.SelectedItem != null)
        {
          var newEditValue = ((ComboItem<T>) dropDownControl.SelectedItem).Value;

          if (!AreEditValuesEquals(oldEditValue, newEditValue))
            return GetNewValue(context, oldValue, newEditValue);
        }
      }
      
      return oldValue;
    }

    protected abstract RalleLor.GuardTracker.Common.Utils.ComboItem<T>[] CreateComboItems(ITypeDescriptorContext context);

    protected virtual bool AreEditValuesEquals(T oldValue, T newValue)
    {
      return Equals(oldValue, newValue);
    }

    protected virtual T GetOldEditValue(object oldValue)
    {
      return (T) oldValue;
    }
    
    protected virtual object GetNewValue(ITypeDescriptorContext context, object oldValue, T newEditValue)
    {
      return newEditValue;
    }
    
    private static PopupListBox CreateDropDownList(IWindowsFormsEditorService editorService,
      ComboItem<T>[] items, ComboItem<T> selectedItem)
    {
      var listBox = new PopupListBox();

      if (items != null)
      {
        listBox.Items.AddRange(items);
        listBox.SelectedItem = selectedItem;
      }
      
      listBox.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      
      // At most ten rows are shown: with 25 items and a 16-pixel row the list is 160 pixels high,
      // and with no items it is 0.
      var itemCount = Math.Min(listBox.ItemCount, 10);

      listBox.Size = new System.Drawing.Size(listBox.ClientSize.Width, itemCount * listBox.CalculatedItemHeight);
      // A single click on an item closes the drop-down, which ends the DropDownControl call in
      // EditValue.
      listBox.Click += (sender, args) => editorService.CloseDropDown();

      return listBox;
    }
  }
}
