/*
 * Provides a modal property-grid editor for an element list of type T. EditValue opens a two-list
 * form whose right side holds the list's current members and whose left side holds the session's
 * other elements. On OK it rewrites the list in place from the form. Subclasses supply the
 * captions, a sort comparer, an optional item filter and optional item text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;


namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor
{
	public abstract class ListToListEditorBase<T>: UITypeEditor
		where T : IElement
	{
		public ListToListEditorBase()
		{
		}

		public abstract string FormCaption { get; }

		public abstract string LeftListCaption { get; }

		public abstract string RightListCaption { get; }

		protected virtual bool CustomToString {
			get { return false; }
		}

		protected abstract IComparer Comparer { get; }

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			IElementList<T> list = (IElementList<T>)value;
			using(
				ListToListEditorForm form = CustomToString ?
				new ListToListEditorForm(Comparer, new Func<object, string>(GetItemText))
				: new ListToListEditorForm(Comparer)) {
				FillForm(form, list);
				form.Text = FormCaption;
				form.LeftCaption = LeftListCaption;
				form.RightCaption = RightListCaption;
				if(svc.ShowDialog(form) == DialogResult.OK)
					CommitChanges(form, list);
			}
			// The same list object is returned because edits are applied to it directly; a
			// cancelled dialog leaves it unchanged.
			return value;
		}

		private void FillForm(ListToListEditorForm form, IElementList<T> list) {
			// Candidates come from every T in the session's transaction; members already in the
			// list are skipped so each item shows on one side only.
			IElementList<T> currentList = list.Session.GetElementListInTransaction<T>();
			foreach(T item in currentList) {
				if(!IsItemSupported(item)) continue;
				if(!list.Contains(item))
					form.LeftItems.Add(item);
			}
			foreach(T item in list) {
				if(!IsItemSupported(item)) continue;
				form.RightItems.Add(item);
			}
			form.SortAll();
			form.SelectLeftFirst();
		}

		protected virtual bool IsItemSupported(T item) {
			return true;
		}

		private void CommitChanges(ListToListEditorForm form, IElementList<T> list) {
			// Items left on the left side are removed and right-side items are added; items
			// filtered out by IsItemSupported are never touched.
			foreach(T item in form.LeftItems)
				list.Remove(item);
			foreach(T item in form.RightItems)
				list.Add(item);
		}

		private string GetItemText(object item) {
			return GetItemTextCore((T)item);
		}

		/// <summary>
		/// Called only when CustomToString returns true; the base throws ArgumentException, so such
		/// subclasses must override it.
		/// </summary>
		protected virtual string GetItemTextCore(T item) {
			throw new ArgumentException();
		}
	}
}
