/*
 * Shows every responsible from the client's object manager, sorted by caption, in a checked list
 * and reports the ids the user ticked. The constructor binds the sorted array as the data source.
 * OnLoad re-checks the items whose ids were kept from the last OK. The OK click rebuilds that id
 * list from the checked items, while Cancel has no handler and leaves the list unchanged.
 */
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RalleLor.GuardTracker.Client.Reports
{
	public partial class ResponsibleFilterForm : XtraForm
	{
		#region Semi-Private Members

		/// <summary>
		/// Filled only by the OK click and kept on this instance, so reopening the same form
		/// restores its checks.
		/// </summary>
		private List<ObjectId> selectedResponsibleIdList = new List<ObjectId>();

		#endregion

		public ResponsibleFilterForm()
		{
			InitializeComponent();

			if (DesignerUtils.IsDesignMode)
      {
        return;
      }

      var responsibles = GTClient.Instance.ObjectManager.Responsibles.
        OrderBy(responsible => responsible.GetCaption()).ToArray();

      checkedListBoxBoss.DataSource = responsibles;
		}

		/// <summary>
		/// Returns a copy, which is empty until OK has been clicked.
		/// </summary>
		public ObjectId[] GetSelectedResponsibleIdList()
		{
			return selectedResponsibleIdList.ToArray();
		}



		#region XtraForm Overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (DesignerUtils.IsDesignMode)
			{
				return;
			}

			// Builds the items from the data source before indexes are passed to SetItemChecked.
			checkedListBoxBoss.ForceInitialize();

			int itemCount = checkedListBoxBoss.ItemCount;
			checkedListBoxBoss.UnCheckAll();

      // Array positions match item indexes because this array itself is the bound data source.
      var allResponsibles = (IResponsible[])checkedListBoxBoss.DataSource;
      for (int index = 0; index < allResponsibles.Length; index++)
			{
        if (selectedResponsibleIdList.Contains(allResponsibles[index].Id))
        {
          checkedListBoxBoss.SetItemChecked(index, true);
        }
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Control Events

		private void buttonSelectAll_Click(object sender, EventArgs e)
		{
			checkedListBoxBoss.CheckAll();
		}

		private void buttonResetAll_Click(object sender, EventArgs e)
		{
			checkedListBoxBoss.UnCheckAll();
		}

		private void simpleButtonOk_Click(object sender, EventArgs e)
		{
			selectedResponsibleIdList.Clear();

			foreach (IResponsible checkedResponsible in checkedListBoxBoss.CheckedItems)
			{
				selectedResponsibleIdList.Add(checkedResponsible.Id);
			}
		}

    private void checkedListBoxBoss_CustomItemDisplayText(object sender, CustomItemDisplayTextEventArgs args)
    {
      // Shows each item by its caption, the same key the list is sorted by.
      args.DisplayText = ((IResponsible)args.Item).GetCaption();
    }
    #endregion
  }
}
