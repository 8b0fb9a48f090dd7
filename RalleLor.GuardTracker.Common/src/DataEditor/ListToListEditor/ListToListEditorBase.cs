/*
 * Edits an element-list property through a modal two-list form. The right list holds the elements
 * currently in the list, and the left list holds the other elements of type T from the same
 * session transaction. On OK the list is updated from both sides. Subclasses supply captions and a
 * comparer, and may filter items with IsItemSupported or set CustomToString and override
 * GetItemTextCore for display text.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.DataEditor.ListToListEditor
{
    public abstract class ListToListEditorBase<T>
        : UITypeEditor
        where T : IElement
    {
        public abstract string FormCaption { get; }
        public abstract string LeftListCaption { get; }
        public abstract string RightListCaption { get; }
        /// <summary>
        /// When true, the form gets GetItemText as its text callback, so GetItemTextCore must then
        /// be overridden because the base version throws.
        /// </summary>
        protected virtual bool CustomToString
        {
            get { return false; }
        }
        protected abstract System.Collections.IComparer Comparer { get; }

        public override UITypeEditorEditStyle GetEditStyle(
            ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider,
            object value)
        {
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            IElementList<T> list = (IElementList<T>) value;
            using (ListToListEditorForm form = CustomToString ?
                    new ListToListEditorForm(Comparer, GetItemText) :
                    new ListToListEditorForm(Comparer))
            {
                FillForm(form, list);
                form.Text = FormCaption;
                form.LeftCaption = LeftListCaption;
                form.RightCaption = RightListCaption;

                if (editorService.ShowDialog(form) == DialogResult.OK)
                    CommitChanges(form, list);
            }
            // The same list instance is returned because CommitChanges changes it in place.
            return value;
        }

        private void FillForm(ListToListEditorForm form, IElementList<T> list)
        {
            // The candidate pool is every T in the session transaction; members already in the
            // list are skipped so that no element appears on both sides.
            IElementList<T> all = list.Session.GetElementListInTransaction<T>();
            foreach (T item in all)
            {
                if (!IsItemSupported(item))
                    continue;
                if (!list.Contains(item))
                    form.LeftItems.Add(item);
            }

            // Unsupported members are left off the form, and because CommitChanges only touches
            // the form's items, they stay in the list.
            foreach (T item in list)
            {
                if (!IsItemSupported(item))
                    continue;
                form.RightItems.Add(item);
            }

            form.SortAll();
            form.SelectLeftFirst();
        }

        protected virtual bool IsItemSupported(T item)
        {
            return true;
        }

        private void CommitChanges(ListToListEditorForm form, IElementList<T> list)
        {
            // Removes each element the user left or moved to the left side, then adds each element
            // on the right side.
            foreach (T element in form.LeftItems)
                list.Remove(element);
            foreach (T element in form.RightItems)
                list.Add(element);
        }

        private string GetItemText(object item)
        {
            return GetItemTextCore((T) item);
        }

        protected virtual string GetItemTextCore(T item)
        {
            throw new ArgumentException();
        }
    }
}
