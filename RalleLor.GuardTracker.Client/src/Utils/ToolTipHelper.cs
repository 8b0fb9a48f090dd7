/*
 * Builds DevExpress SuperToolTips from plain or localized text and shows per-cell tooltips in
 * grids. The Add methods append items to an existing tooltip, and the Get methods create new ones.
 * HandleGridRowCellToolTips, fed by a tooltip controller's active-object event, asks the property
 * descriptor behind the hovered cell for its tooltip.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Localization;
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Utils
{
	internal static class ToolTipHelper
	{
		#region форматы текста подсказок
		/// <summary>
		/// The header stays plain and the content is wrapped in &lt;b&gt; tags.
		/// </summary>
		private static readonly string formatHeaderContent = "{0} <b>{1}</b>";
		private static readonly string formatContentOnly = "<b>{0}</b>";
		#endregion

		public static void AddTitleItem(SuperToolTip superTip, string text)
		{
			var item = new ToolTipTitleItem();
			item.Text = text;
			superTip.Items.Add(item);
		}

		public static void AddToolTipItem(SuperToolTip superTip, string text)
		{
			var item = new ToolTipItem();
			item.Text = text;
			superTip.Items.Add(item);
		}

		/// <summary>
		/// Unlike the other image overload, keeps the item even when the content is null or empty,
		/// leaving the header followed by empty bold tags.
		/// </summary>
		public static void AddToolTipItemRegardlessContentEmpty(SuperToolTip superTip, string header, string content, Image image)
		{
			AddToolTipItemCore(superTip, header, content, image, true);
		}

		public static void AddToolTipItem(this SuperToolTip superTip, string header, string content)
		{
			AddToolTipItemCore(superTip, header, content, null, false);
		}

		public static void AddToolTipItem(SuperToolTip superTip, string header, string content, Image image)
		{
			AddToolTipItemCore(superTip, header, content, image, false);
		}

		/// <summary>
		/// Content that contains a line break is made to start on its own line. For example, header
		/// "Route" with "A\r\nB" becomes "Route &lt;b&gt;\r\nA\r\nB&lt;/b&gt;". Without a header,
		/// only the bold content is used.
		/// </summary>
		private static void AddToolTipItemCore(SuperToolTip superTip, string header, string content, Image image, bool contentCanBeEmpty)
		{
			if(!contentCanBeEmpty && string.IsNullOrEmpty(content))
				return;

			if(!string.IsNullOrEmpty(content) && content.Contains("\r\n"))
				content = "\r\n" + content;

			var item = new ToolTipItem();
			item.Text = string.IsNullOrEmpty(header)
				? string.Format(formatContentOnly, content)
				: string.Format(formatHeaderContent, header, content);
			item.Image = image;
			item.ImageAlign = ToolTipImageAlignment.Left;
			superTip.Items.Add(item);
		}

		public static void AddSeparator(this SuperToolTip superTip)
		{
			superTip.Items.Add(new ToolTipSeparatorItem());
		}

		/// <summary>
		/// An item with no text serves as a blank spacer line.
		/// </summary>
		public static void AddLineBreak(SuperToolTip superTip)
		{
			superTip.Items.Add(new ToolTipItem());
		}

		/// <summary>
		/// Always uses the header format and has no empty check, so an empty header leaves a
		/// leading space before the bold content.
		/// </summary>
		public static ToolTipItem GetToolTipItem(string header, string content)
		{
			var result = new ToolTipItem();

			result.Text = string.Format(formatHeaderContent, header, content);
			return result;
		}

		public static SuperToolTip GetSimpleSuperTip(GTStringId stringId)
		{
			return GetSimpleSuperTip(GTLocalizer.GetString(stringId));
		}

		/// <summary>
		/// Returns null rather than an empty tooltip when the text is null or empty.
		/// </summary>
		public static SuperToolTip GetSimpleSuperTip(string text)
		{
			if(string.IsNullOrEmpty(text))
				return null;

			var item = new ToolTipItem { Text = text };

			var superToopTip = new SuperToolTip();
			superToopTip.Items.Add(item);

			return superToopTip;
		}

		public static SuperToolTip GetSuperTip(string title, string contents)
		{
			var setupArgs = new SuperToolTipSetupArgs();
			setupArgs.Title.Text = title;
			setupArgs.Contents.Text = contents;

			var superToopTip = new SuperToolTip();
			superToopTip.Setup(setupArgs);

			return superToopTip;
		}

		public static SuperToolTip GetSuperTip(GTStringId titleId, GTStringId contentsId)
		{
			return GetSuperTip(GTLocalizer.GetString(titleId), GTLocalizer.GetString(contentsId));
		}

		public static SuperToolTip GetSuperTip(string title, GTStringId contentsId)
		{
			return GetSuperTip(title, GTLocalizer.GetString(contentsId));
		}

		// NOTE: привязка подсказки к строке - именно для грида (без панели заголовков и подзаголовков)
		public static void HandleGridRowCellToolTips(GridControl gridControl, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Each early return leaves e.Info unset, so no tooltip is offered for that position.
			if(e.SelectedControl != gridControl)
				return; // We're not the caller that prepared the tooltip content

			var view = gridControl.GetViewAt(e.ControlMousePosition) as GridView;
			if(view == null)
				return; // There's no view under the pointer

			var hitInfo = view.CalcHitInfo(e.ControlMousePosition);
			if(!hitInfo.InRowCell)
				return; // There's no cell under the pointer

			var value = view.GetRow(hitInfo.RowHandle);
			if(value == null)
				return; // The row doesn't have a value

			// The tooltip comes from the column's property descriptor, for example a
			// PropertyDescriptorBase subclass, which receives the row object.
			var property = view.DataController.Columns[hitInfo.Column.FieldName].PropertyDescriptor as IToolTipSource;
			if(property == null)
				return; // There's no tip associated with the property

			var toolTip = property.GetToolTip(value);
			if(toolTip != null)
			{
				e.Info = new ToolTipControlInfo();
				e.Info.SuperTip = toolTip;
				// Object differs for each row and column, so moving to another cell counts as a
				// new tooltip target.
				e.Info.Object = hitInfo.RowHandle + " - " + hitInfo.Column;
			}
		}
	}
}
