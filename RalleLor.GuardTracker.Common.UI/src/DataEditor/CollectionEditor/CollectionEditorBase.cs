/*
 * Edits a property's element list in a modal dialog. If the session supports nesting, EditValue
 * copies the list into a nested unit of work, sorted by SortPropertyNames, and commits it only
 * when the dialog returns OK. Otherwise the form edits the original list directly. Subclasses hook
 * in through GetOldList, through BeforeClone and AfterClone around the copy, and through
 * InitNewElement for each element the form creates.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor
{
  public abstract class CollectionEditorBase<T> : UITypeEditor where T : IElement
  {
    protected virtual bool IsEnableModifications => false;
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;
    public abstract string FormCaption { get; }
    protected abstract string[] SortPropertyNames { get; }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object oldValue)
    {
      var editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));
      var oldList = GetOldList(context, provider, oldValue);

      var session = oldList.Session;

      if (session.IsNestedSupported)
      {
        using (var nestedSession = session.BeginNestedUnitOfWork())
        {
          BeforeClone(context);

          IElementList<T> newList = null;

          try
          {
            newList = (IElementList<T>) nestedSession.GetElementListSortedAsc<T>(oldList, SortPropertyNames);
          }
          finally
          {
            AfterClone(context);
          }
          
          using (var dlgForm = new CollectionEditorForm(nestedSession, typeof(T), 
            newElement => InitNewElement(context, (T)newElement), newList, IsEnableModifications))
          {
            dlgForm.Text = FormCaption;

            var dialogResult = (editorService.ShowDialog(dlgForm) == System.Windows.Forms.DialogResult.OK);

            // Only an OK result commits; any other result leaves the nested changes uncommitted
            // when the unit of work is disposed.
            if (dialogResult)
            {
              nestedSession.CommitChanges();
            }
          }
        }
      }
      else
      {
        // Without nesting, the form edits oldList in place, so the dialog result is not checked.
        using (var dlgForm = new CollectionEditorForm(session, typeof(T), 
          newElement => InitNewElement(context, (T) newElement), oldList, IsEnableModifications))
        {
          dlgForm.Text = FormCaption;
          editorService.ShowDialog(dlgForm);
        }
      }

      // The same object is returned in every case, so the property value itself is never replaced;
      // edits live in the list and its session.
      return oldValue;
    }

    protected virtual IElementList<T> GetOldList(ITypeDescriptorContext context, IServiceProvider provider, object oldValue)
    {
      return (IElementList<T>) oldValue;
    }

    protected virtual void BeforeClone(ITypeDescriptorContext context)
    {
    }

    protected virtual void AfterClone(ITypeDescriptorContext context)
    {
    }

    protected virtual void InitNewElement(ITypeDescriptorContext context, T element)
    {
    }
  }
}
