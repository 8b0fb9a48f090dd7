/*
 * Handles the explorer's unit grid: it builds the input/output indicator columns, shows context
 * menus, starts dragging units, sorts the balance and input value columns, custom-draws indicator
 * cells, and shows or hides groups of indicator columns. InitGridInputsAndOutputs creates hidden
 * template columns and keeps them in inputsPatternColumns and outputsPatternColumns, in number
 * order. The toolbar toggle handlers later find those columns by field name in the view bound to a
 * VirtualUnitList. They place each group after the base columns and any earlier groups, or hide
 * the group. Mouse down stores a pending drag payload and a small rectangle, and mouse move starts
 * the drag once the pointer leaves that rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using RalleLor.GuardTracker.Client.Commands.Remote;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration.Parsing;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Forms;
using DevExpress.XtraEditors.Repository;
using System.Text.RegularExpressions;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Controls;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.Utils;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
  internal partial class GridViewExplorer: ExplorerBase, ILayoutManager
  {
    #region Initialization

    /// <summary>
    /// Creates one read-only, fixed-width, unsortable, unfilterable column for every possible input
    /// and output, all hidden at first. The toggle handlers below rely on the order of the two
    /// pattern lists.
    /// </summary>
    private void InitGridInputsAndOutputs()
    {
      // Shared setup for every indicator column; the caller then gives each column its name,
      // field, caption, tooltip and header color.
      Func<int, GridColumn> createColumn = number =>
        {
          GridColumn column = new GridColumn();
          this.gridView.Columns.Add(column);
          column.Visible = false;
          column.Width = 30;
          column.ColumnEdit = this.repositoryItemTextEditInputNState;
          column.OptionsColumn.ShowCaption = true;
          column.OptionsColumn.AllowEdit = false;
          column.OptionsColumn.AllowSize = false;
          column.OptionsColumn.AllowFocus = false;
          column.OptionsColumn.FixedWidth = true;
          column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
          column.OptionsFilter.AllowFilter = false;
          column.AppearanceCell.Options.UseTextOptions = true;
          column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
          column.AppearanceHeader.Options.UseTextOptions = true;
          column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
          return column;
        };

      // Batches all the column additions into one grid update; the finally block makes sure
      // EndUpdate runs even if a step throws, so the grid is not left locked.
      this.gridControl.BeginUpdate();
      try
      {
        // Inputs are numbered from 1, so input n sits at list index n-1; GetInputs1PatternColumns
        // and GetInputs2PatternColumns split the list by that index.
        for (int i = 1; i <= DeviceFeatures.MaxInputsCount; i++)
        {
          GridColumn column = createColumn(i);
          column.Name = string.Format("gridColumnInput{0}State", i);
          // The field name ties the column to the per-input state value; the draw handlers also
          // spot indicator columns by matching field names against inputNameRegex and
          // outputNameRegex.
          column.FieldName = InputNStatePropertyDescriptor.GetFieldName(i);
          column.Caption = string.Format("I{0}", i);
          column.ToolTip = string.Format(GTLocalizer.GetString(GTStringId.GridViewExplorer_UnitInputTooltiip), i);
          column.AppearanceHeader.ForeColor = GetColorForInputsHeader();
          this.inputsPatternColumns.Add(column);
        }

        for (int i = 1; i <= DeviceFeatures.MaxOutputsCount; i++)
        {
          GridColumn column = createColumn(i);
          column.Name = string.Format("gridColumnOutput{0}State", i);
          column.FieldName = OutputNStatePropertyDescriptor.GetFieldName(i);
          column.Caption = string.Format("O{0}", i);
          column.ToolTip = string.Format(GTLocalizer.GetString(GTStringId.GridViewExplorer_UnitOutputTooltiip), i);
          column.AppearanceHeader.ForeColor = GetColorForOutputsHeader();
          this.outputsPatternColumns.Add(column);
        }
      }
      finally
      {
        this.gridControl.EndUpdate();
      }
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Units is the default: it wins when both buttons are down and applies when neither is down.
    /// </summary>
    private void SetCurrentRootType()
    {
      var newType = RootType.Units;
      if (this.barButtonItemUnits.Down)
        newType = RootType.Units;
      else if (this.barButtonItemGroups.Down)
        newType = RootType.Groups;

      this.CurrentRootType = newType;
    }

    /// <summary>
    /// All three focus handlers feed RaiseSelectedUnitChanged, so moving to another row or to
    /// another master/detail view both report a selection change.
    /// </summary>
    private void gridViewGroups_FocusedRowObjectChanged(object sender,
        FocusedRowObjectChangedEventArgs e)
    {
      this.RaiseSelectedUnitChanged();
    }

    private void gridView_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
    {
      this.RaiseSelectedUnitChanged();
    }

    private void gridControl_FocusedViewChanged(object sender, ViewFocusEventArgs e)
    {
      this.RaiseSelectedUnitChanged();
    }

    /// <summary>
    /// Tooltip lookup for grid cells is handled by ToolTipHelper for the whole grid control.
    /// </summary>
    private void DefaultController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
    {
      ToolTipHelper.HandleGridRowCellToolTips(this.gridControl, e);
    }

    /// <summary>
    /// Returns the row under a client point only when that point is on a data cell of a GridView.
    /// Headers, empty space and other view types give null. GetViewAt picks the nested view under
    /// the point, so detail rows resolve too.
    /// </summary>
    private object GetRowObject(int x, int y)
    {
      var view = this.gridControl.GetViewAt(new Point(x, y)) as GridView;
      if (view == null)
        return null;

      GridHitInfo info = view.CalcHitInfo(x, y);
      if (!info.InRowCell)
        return null;

      return view.GetRow(info.RowHandle);
    }

    /// <summary>
    /// The menu depends on the row type: a unit supplies its own menu, a remote command gets a
    /// command menu, and a group gets a unit menu for all of its units. Any other row, or no row,
    /// gives null.
    /// </summary>
    private DevExpress.Utils.Menu.DXPopupMenu GetObjectRowContextMenu(int x, int y)
    {
      var row = this.GetRowObject(x, y);

      var unit = row as IUnit;
      if (unit != null)
        return unit.GetContextMenu();

      var command = row as RemoteCommandData;
      if (command != null)
        return new RemoteCommandContextMenu(command);

      var group = row as IGroup;
      if (group != null)
      {
        var units = group.Units;
        return new UnitContextMenu(units);
      }

      return null;
    }

    /// <summary>
    /// A right click opens the context menu at the click point; a left press prepares a possible
    /// drag for MouseMove.
    /// </summary>
    private void gridControl_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        var menu = this.GetObjectRowContextMenu(e.X, e.Y);
        if (menu != null)
          GTClient.Instance.MainForm.ShowPopupMenu(menu, new Point(e.X, e.Y), this.gridControl);
      }
      else if (e.Button == MouseButtons.Left)
      {
        var unit = this.GetRowObject(e.X, e.Y) as IUnit;
        if (unit == null)
        {
          // Clearing the payload on a press outside a unit stops a later move from dragging a unit
          // pressed earlier.
          this.draggedUnits = null;
          this.dragBounds = Rectangle.Empty;
        }
        else
        {
          this.draggedUnits = new IMapItem[] { unit.GetMapItem() };
          // The drag rectangle is centred on the press point. For example, with a 4x4 drag size
          // and a press at (100,50), it covers (98,48) to (102,52).
          var dragSize = SystemInformation.DragSize;
          this.dragBounds = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
        }
      }
    }

    private void gridControl_MouseMove(object sender, MouseEventArgs e)
    {
      // The drag starts only while the left button is held and the pointer has left the rectangle
      // set in MouseDown, so small jitters during a click do not start a drag.
      if (e.Button == MouseButtons.Left && this.draggedUnits != null && !this.dragBounds.Contains(e.X, e.Y))
        DoDragDrop(this.draggedUnits, DragDropEffects.Copy);
    }

    /// <summary>
    /// Ascending balance order puts units with an unknown BalanceState first, then those where it
    /// is false, then those where it is true, ordered by Balance. For example, null, false,
    /// true/2.0 and true/5.0 sort in that order. Other columns keep default sorting because Handled
    /// stays false.
    /// </summary>
    private void gridView_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
    {
      int? returnValue = null;
      if (e.Column.FieldName == this.gridColumnBalans.FieldName)
      {
        var state1 = ((IUnit)e.RowObject1).Device.State;
        var state2 = ((IUnit)e.RowObject2).Device.State;
        if (!state1.BalanceState.HasValue && !state2.BalanceState.HasValue)
          returnValue = 0;
        else if (!state1.BalanceState.HasValue && state2.BalanceState.HasValue)
          returnValue = -1;
        else if (state1.BalanceState.HasValue && !state2.BalanceState.HasValue)
          returnValue = 1;
        else
        {
          // This branch relies on Balance having a value whenever BalanceState is true.
          if (!state1.BalanceState.Value && !state2.BalanceState.Value)
            returnValue = 0;
          else if (!state1.BalanceState.Value && state2.BalanceState.Value)
            returnValue = -1;
          else if (state1.BalanceState.Value && !state2.BalanceState.Value)
            returnValue = 1;
          else
            returnValue = MathUtils.CompareDoubles(state1.Balance.Value, state2.Balance.Value);
        }
      }

      if (returnValue != null)
      {
        e.Result = returnValue.Value;
        e.Handled = true;
      }
    }

    /// <summary>
    /// Non-analog inputs compare as equal and sort before analog ones. Analog inputs are compared
    /// by the physical value that CalcActualValue derives from their voltage, and a missing voltage
    /// sorts before any known value.
    /// </summary>
    private void gridViewInputs_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
    {
      int? returnValue = null;
      if (e.Column.FieldName == this.gridColumnInputValue.FieldName)
      {
        var state1 = ((IInput)e.RowObject1).State;
        var state2 = ((IInput)e.RowObject2).State;
        if (!state1.Input.Analog && !state2.Input.Analog)
          returnValue = 0;
        else if (!state1.Input.Analog && state2.Input.Analog)
          returnValue = -1;
        else if (state1.Input.Analog && !state2.Input.Analog)
          returnValue = 1;
        else
        {
          var physicalValue1 = state1.Voltage.HasValue ? state1.Input.CalcActualValue(state1.Voltage.Value) : (double?)null;
          var physicalValue2 = state2.Voltage.HasValue ? state2.Input.CalcActualValue(state2.Voltage.Value) : (double?)null;
          if (!physicalValue1.HasValue && !physicalValue2.HasValue)
            returnValue = 0;
          else if (!physicalValue1.HasValue && physicalValue2.HasValue)
            returnValue = -1;
          else if (physicalValue1.HasValue && !physicalValue2.HasValue)
            returnValue = 1;
          else
            returnValue = MathUtils.CompareDoubles(physicalValue1.Value, physicalValue2.Value);
        }
      }

      if (returnValue != null)
      {
        e.Result = returnValue.Value;
        e.Handled = true;
      }
    }

    /// <summary>
    /// Exports the selected unit's configuration: the raw data is parsed using the block length
    /// from the device features. The method stops without a message if parsing fails, the dialog is
    /// cancelled or no stream is opened. The default file name is the unit number and name joined
    /// with "-".
    /// </summary>
    private void repositoryItemButtonEditConfigurationData_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
      var configurationData = this.SelectedUnit.Device.ConfigurationInfo.Data;
      var configurationInfo = ConfigurationDataParser.TryParse(configurationData, this.SelectedUnit.Device.GetFeatures().ConfigurationBlockLength);
      if (configurationInfo == null)
        return;

      this.saveFileDialogConfiguration.Filter = GTLocalizer.GetString(GTStringId.GridViewExplorer_ConfigurationFileFilter);
      this.saveFileDialogConfiguration.FileName = StringUtils.ConcatStrings("-", SelectedUnit.Number.ToString(), SelectedUnit.Name);
      if (this.saveFileDialogConfiguration.ShowDialog() != DialogResult.OK)
        return;
      
      var writeStream = this.saveFileDialogConfiguration.OpenFile();
      if (writeStream == null)
        return;

      try
      {
        var fileData = ConfigurationFileParser.GetFileData(configurationInfo, configurationData);
        writeStream.Write(fileData, 0, fileData.Length);
      }
      finally
      {
        // Closing in finally releases the file even when GetFileData or Write throws.
        writeStream.Close();
      }
    }

    /// <summary>
    /// Both toolbar buttons re-read the down state of both buttons and do not rely on which one was
    /// clicked.
    /// </summary>
    private void barButtonItemUnits_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      this.SetCurrentRootType();
    }

    private void barButtonItemGroups_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      this.SetCurrentRootType();
    }

    /// <summary>
    /// A blocked unit in a selected row gets the blocked background color. Indicator cells show the
    /// regex's first capture group as text and draw the cell's TetraState: a filled circle for On
    /// or Off, or a centred image for NoData or NotSupported. Any other state throws
    /// InternalException.
    /// </summary>
    private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
      var view = (GridView)sender;
      var unit = (IUnit)view.GetRow(e.RowHandle);
      var selected = view.IsRowSelected(e.RowHandle);

      if (unit.Blocked & selected)
        e.Appearance.BackColor = GetBackColorForBlockedUnit();

      var match = this.inputNameRegex.Match(e.Column.FieldName);
      if (!match.Success)
      {
        match = this.outputNameRegex.Match(e.Column.FieldName);
        if (!match.Success)
          return;
      }

      e.DisplayText = match.Result("$1");

      // Used only in the image cases, which set Handled. It repaints the blocked-selected
      // background one pixel larger on each side so the color also covers the cell edges.
      Action prepare = () =>
      {
        if (unit.Blocked & selected)
        {
          var bounds = Rectangle.Inflate(e.Bounds, 1, 1);
          e.Appearance.DrawBackground(e.Cache, bounds);
        }
      };

      Action<bool> drawEllipse = on =>
      {
        Brush brush = null;
        Pen pen = null;
        if (on)
        {
          pen = e.Cache.GetPen(GraphicsUtils.GetColorFromArgb(0xff107510));
          brush = e.Cache.GetSolidBrush(GraphicsUtils.GetColorFromArgb(0xff52be52));
        }
        else
        {
          pen = e.Cache.GetPen(GraphicsUtils.GetColorFromArgb(0xff6b696b));
          brush = e.Cache.GetSolidBrush(GraphicsUtils.GetColorFromArgb(0xffadaaad));
        }

        // The circle is square and 2 pixels smaller than the cell's shorter side. For a 30x18 cell
        // the diameter is 16, the centre is (left+15, top+9) and the circle's box starts at
        // (left+7, top+1).
        var diameter = (float)(Math.Min(e.Bounds.Width, e.Bounds.Height) - 2);
        var x = (float)(e.Bounds.Left + e.Bounds.Width / 2.0);
        var y = (float)(e.Bounds.Top + e.Bounds.Height / 2.0);
        var pointTo = new PointF(x - diameter / 2, y - diameter / 2);
        var rectangle = new RectangleF(pointTo, new SizeF(diameter, diameter));
        // The smoothing mode and clip are restored in finally because the Graphics object is
        // shared with the rest of the grid's painting.
        var oldSmoothingMode = e.Graphics.SmoothingMode;
        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        var oldClip = e.Graphics.ClipBounds;
        e.Graphics.SetClip(e.Bounds);
        try
        {
          e.Graphics.FillEllipse(brush, rectangle);
          e.Graphics.DrawEllipse(pen, rectangle);
        }
        finally
        {
          e.Graphics.SmoothingMode = oldSmoothingMode;
          e.Graphics.SetClip(oldClip);
        }
      };

      Action<Image> drawImage = image =>
        {
          // The image is centred when it fits and otherwise pinned to the top-left and clipped.
          // For a 30-pixel-wide cell and a 16-pixel image, x = left+7.
          var x = e.Bounds.Width <= image.Width ? e.Bounds.Left : e.Bounds.Left + (e.Bounds.Width - image.Width) / 2;
          var y = e.Bounds.Height <= image.Height ? e.Bounds.Top : e.Bounds.Top + (e.Bounds.Height - image.Height) / 2;
          var oldClip = e.Graphics.ClipBounds;
          e.Graphics.SetClip(e.Bounds);
          try
          {
            e.Graphics.DrawImage(image, x, y);
          }
          finally
          {
            e.Graphics.SetClip(oldClip);
          }
        };

      // The cell value of an indicator column must be a TetraState; the cast throws on anything
      // else.
      var state = (TetraState)view.GetRowCellValue(e.RowHandle, e.Column);
      switch (state)
      {
        case TetraState.On:
          drawEllipse(true);
          break;
        case TetraState.Off:
          drawEllipse(false);
          break;
        case TetraState.NoData:
          prepare();
          drawImage(UnitGridViewExplorerImages.NoData);
          e.Handled = true;
          break;
        case TetraState.NotSupported:
          prepare();
          drawImage(UnitGridViewExplorerImages.NotSupported);
          e.Handled = true;
          break;
        default:
          throw new InternalException();
      }
    }

    /// <summary>
    /// Indicator column headers are drawn in bold. A null column, as in header areas with no
    /// column, is skipped.
    /// </summary>
    private void gridView_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
    {
      if (e.Column == null)
        return;

      var match = this.inputNameRegex.Match(e.Column.FieldName);
      if (!match.Success)
      {
        match = this.outputNameRegex.Match(e.Column.FieldName);
        if (!match.Success)
          return;
      }

      e.Appearance.Font = e.Cache.GetFont(e.Appearance.Font, FontStyle.Bold);
    }

    /// <summary>
    /// Negative row handles are not data rows, so they are skipped before the row is cast to IUnit.
    /// </summary>
    private void gridView_RowStyle(object sender, RowStyleEventArgs e)
    {
      if (e.RowHandle < 0)
        return;

      var view = (GridView)sender;
      var unit = (IUnit)view.GetRow(e.RowHandle);
      if (unit.Blocked)
        e.Appearance.BackColor = GetBackColorForBlockedUnit();
    }

    /// <summary>
    /// The units view is recognised by its data source type and not by its name.
    /// </summary>
    private bool IsUnitsView(ColumnView view)
    {
      return view.DataSource is VirtualUnitList;
    }

    /// <summary>
    /// Returns the first view in the grid bound to a VirtualUnitList, or null when there is none;
    /// every toggle handler then does nothing.
    /// </summary>
    private ColumnView GetVisibleUnitsView()
    {
      foreach (var view in this.gridControl.Views.OfType<ColumnView>())
      {
        if (this.IsUnitsView(view))
          return view;
      }

      return null;
    }

    /// <summary>
    /// Looks only at shown columns; the toggles use it to count visible indicators and to find
    /// where a group should start.
    /// </summary>
    private GridColumn GetVisibleColumn(ColumnView view, string fieldName)
    {
      foreach (GridColumn column in view.VisibleColumns)
      {
        if (column.FieldName == fieldName)
          return column;
      }

      return null;
    }

    /// <summary>
    /// Also searches hidden columns, so a toggle can set VisibleIndex on a column that is currently
    /// hidden.
    /// </summary>
    private GridColumn GetColumn(ColumnView view, string fieldName)
    {
      foreach (GridColumn column in view.Columns)
      {
        if (column.FieldName == fieldName)
          return column;
      }

      return null;
    }

    /// <summary>
    /// The columns that always come before any indicator group, in display order.
    /// </summary>
    private GridColumn[] GetBasePatterColumns()
    {
      return new GridColumn[] { this.gridColumnNumber, this.gridColumnVisualUnitType, this.gridColumnName };
    }

    /// <summary>
    /// Scans the list from last to first and returns the position just after the last listed column
    /// that is visible. For example, if Number is at 0, VisualUnitType is hidden and Name is at 1,
    /// it returns 2. It returns 0 when none are visible.
    /// </summary>
    private int GetStartIndex(ColumnView unitsView, IList<GridColumn> patternColumns)
    {
      for (int i = patternColumns.Count - 1; i >= 0; i--)
      {
        var column = this.GetVisibleColumn(unitsView, patternColumns[i].FieldName);
        if (column != null)
          return column.VisibleIndex + 1;
      }

      return 0;
    }

    /// <summary>
    /// The first MaxBasicInputsCount input columns, in number order.
    /// </summary>
    private GridColumn[] GetInputs1PatternColumns()
    {
      return this.inputsPatternColumns.Where((column, index) => (index < DeviceFeatures.MaxBasicInputsCount)).ToArray();
    }

    /// <summary>
    /// The input columns from MaxBasicInputsCount up to MaxInputsCount, in number order.
    /// </summary>
    private GridColumn[] GetInputs2PatternColumns()
    {
      return this.inputsPatternColumns.Where((column, index) => (index >= DeviceFeatures.MaxBasicInputsCount && index < DeviceFeatures.MaxInputsCount)).ToArray();
    }

    /// <summary>
    /// If every basic input column is visible, all of them are hidden (VisibleIndex -1). Otherwise
    /// all are shown in order right after the base columns. For example, with four basic inputs of
    /// which two are shown, all four get start to start+3.
    /// </summary>
    private void barButtonItemInputs1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      var unitsView = this.GetVisibleUnitsView();
      if (unitsView == null)
        return;

      var inputs1PatternColumns = this.GetInputs1PatternColumns();
      var inputs1VisibleCount = inputs1PatternColumns.Count(column => this.GetVisibleColumn(unitsView, column.FieldName) != null);
      var inputs1VisibleIndex = this.GetStartIndex(unitsView, this.GetBasePatterColumns());

      this.gridControl.BeginUpdate();
      try
      {
        for (int i = 0; i < inputs1PatternColumns.Length; i++)
          this.GetColumn(unitsView, inputs1PatternColumns[i].FieldName).VisibleIndex =
              inputs1VisibleCount == DeviceFeatures.MaxBasicInputsCount ? -1 : (inputs1VisibleIndex + i);
      }
      finally
      {
        this.gridControl.EndUpdate();
      }
    }

    /// <summary>
    /// Works the same way for the extra inputs, placed after the base columns and any visible basic
    /// inputs.
    /// </summary>
    private void barButtonItemInputs2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      var unitsView = this.GetVisibleUnitsView();
      if (unitsView == null)
        return;

      var inputs2PatternColumns = this.GetInputs2PatternColumns();
      var inputs2VisibleCount = inputs2PatternColumns.Count(column => this.GetVisibleColumn(unitsView, column.FieldName) != null);
      var inputs2StartList = new List<GridColumn>();
      inputs2StartList.AddRange(GetBasePatterColumns());
      inputs2StartList.AddRange(GetInputs1PatternColumns());
      var inputs2VisibleIndex = this.GetStartIndex(unitsView, inputs2StartList);

      this.gridControl.BeginUpdate();
      try
      {
        for (int i = 0; i < inputs2PatternColumns.Length; i++)
        {
          // Hiding happens only when all extra-input columns are already visible; any partial
          // state makes the whole group visible.
          this.GetColumn(unitsView, inputs2PatternColumns[i].FieldName).VisibleIndex =
              inputs2VisibleCount == DeviceFeatures.MaxInputsCount - DeviceFeatures.MaxBasicInputsCount ? -1 : (inputs2VisibleIndex + i);
        }
      }
      finally
      {
        this.gridControl.EndUpdate();
      }
    }

    /// <summary>
    /// Works the same way for outputs, placed after the base columns and any visible columns from
    /// both input groups.
    /// </summary>
    private void barButtonItemOutputs_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      var unitsView = this.GetVisibleUnitsView();
      if (unitsView == null)
        return;

      var outputsVisibleCount = this.outputsPatternColumns.Count(column => this.GetVisibleColumn(unitsView, column.FieldName) != null);
      var outputsStartList = new List<GridColumn>();
      outputsStartList.AddRange(GetBasePatterColumns());
      outputsStartList.AddRange(GetInputs1PatternColumns());
      outputsStartList.AddRange(GetInputs2PatternColumns());
      var outputsVisibleIndex = this.GetStartIndex(unitsView, outputsStartList);

      this.gridControl.BeginUpdate();
      try
      {
        for (int i = 0; i < this.outputsPatternColumns.Count; i++)
        {
          this.GetColumn(unitsView, this.outputsPatternColumns[i].FieldName).VisibleIndex =
              outputsVisibleCount == DeviceFeatures.MaxOutputsCount ? -1 : (outputsVisibleIndex + i);
        }
      }
      finally
      {
        this.gridControl.EndUpdate();
      }
    }

    #endregion
  }
}
