/*
 * Grid view that reports no column or row-cell errors, because both error lookups return null.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace RalleLor.GuardTracker.Client.Utils
{
	internal class NonValidatedGridView : GridView
	{
		public override string GetColumnError(GridColumn column)
		{
			return null;
		}

		protected override string GetColumnError(int rowHandle, GridColumn column)
		{
			return null;
		}
	}
}
