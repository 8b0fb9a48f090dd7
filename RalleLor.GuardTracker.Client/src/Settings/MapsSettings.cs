/*
 * A map options page that edits colour rows in a grid, latitude and longitude corrections, the
 * coordinate display format, two marker flags and the close-point discard options. Restore builds
 * the colour items, binds them to the grid and copies values from the client's map config and from
 * FormSettings.ServerConfig into the editors. Save writes the editors back into those same two
 * objects and calls Save on each colour item. Save and the defaults button use the list that
 * Restore creates, so Restore must run first. The static palette is shared by every instance.
 */
namespace RalleLor.GuardTracker.Client.Settings {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using RalleLor.GuardTracker.Client.Config;
    using RalleLor.GuardTracker.Client.Maps.CoordinatePresentation;
    using RalleLor.GuardTracker.Client.Properties;
    using RalleLor.GuardTracker.Common.Localization;
    using DevExpress.XtraEditors;
    using System.Drawing;
    using System.ComponentModel;
    using DevExpress.Utils.Menu;
    
    /// <summary>
    /// Options page for map colours, coordinate corrections, display format and marker options.
    /// Values are loaded in Restore and written back in Save.
    /// </summary>
    public class MapsSettings : XtraUserControl, ISettingsControl {
        /// <summary>
        /// Shared by every instance, so custom colours picked in the dialog last for the whole
        /// process. Null until the first OK, which gives the dialog an empty custom palette.
        /// </summary>
        private static int[] customColors = null;
        /// <summary>
        /// Created by Restore and bound as the grid's data source. It stays null until the first
        /// Restore.
        /// </summary>
        private List<MapColorItem> colorItemList;
        private DevExpress.XtraEditors.GroupControl groupBoxColors;
        private DevExpress.XtraEditors.GroupControl groupBoxCorrections;
        private DevExpress.XtraEditors.TextEdit textBoxCorrectionLon;
        private DevExpress.XtraEditors.TextEdit textBoxCorrectionLat;
        private DevExpress.XtraEditors.LabelControl labelLon;
        private DevExpress.XtraEditors.LabelControl labelLat;
        private DevExpress.XtraEditors.SimpleButton buttonColor;
        private DevExpress.XtraEditors.SimpleButton buttonDefaults;
        private DevExpress.XtraEditors.ComboBoxEdit cbCoordinateDisplayUnits;
        private DevExpress.XtraEditors.LabelControl lblCoordinateDisplayUnits;
        private DevExpress.XtraEditors.CheckEdit checkBoxDrawOutsideUnitMarkers;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Columns.GridColumn colDisplayName;
        private DevExpress.XtraGrid.Columns.GridColumn colColor;
        private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit;
        private DevExpress.XtraEditors.CheckEdit checkEditDrawNumbersOnUnitMarkers;
        private DevExpress.XtraEditors.CheckEdit checkEditDiscardClosePoints;
        private RalleLor.GuardTracker.Client.Utils.NonValidatedGridView gridView;
        private DevExpress.XtraEditors.SpinEdit spinEditClosePointsDistance;
        private DevExpress.XtraEditors.LabelControl labelMeters;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Only creates and lays out the controls. No setting is shown until Restore runs.
        /// </summary>
        public MapsSettings() {
            this.InitializeComponent();
            return;
        }

        /// <summary>
        /// Resets only the in-memory items. Nothing is persisted until Save.
        /// </summary>
        private void buttonDefaults_Click(object sender, EventArgs e) {
            // Every row is reset, including rows the user never changed.
            foreach (MapColorItem item in this.colorItemList) {
                item.Reset();
            }
            this.gridControl.RefreshDataSource();
            return;
        }

        /// <summary>
        /// Edits the focused row's colour through the standard Windows colour dialog, which starts
        /// on the row's current colour and the shared custom palette.
        /// </summary>
        private void buttonColor_Click(object sender, EventArgs e) {
            // Null when no row is focused, and then nothing happens.
            MapColorItem colorItem = (MapColorItem) this.gridView.GetFocusedRow();
            if (colorItem != null) {
                using (ColorDialog dialog = new ColorDialog()) {
                    dialog.CustomColors = customColors;
                    // Opens the dialog with its custom-colour area already expanded.
                    dialog.FullOpen = true;
                    dialog.Color = colorItem.Color;
                    if (dialog.ShowDialog() == DialogResult.OK) {
                        // Stored only on OK, so cancelling keeps the earlier palette.
                        customColors = dialog.CustomColors;
                        colorItem.Color = dialog.Color;
                        // The grid is bound to a plain List, which raises no change notifications,
                        // so the new colour shows only after an explicit refresh.
                        this.gridControl.RefreshDataSource();
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Keeps the distance editor in step with the checkbox, both on user clicks and when
        /// Restore sets Checked to a different value.
        /// </summary>
        private void checkEditDiscardClosePoints_CheckedChanged(object sender, EventArgs e) {
            this.UpdateControls();
        }

        /// <summary>
        /// Applies only to column header menus. It hides the best-fit and remove-column commands
        /// and starts a new group at the customization command.
        /// </summary>
        private void gridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e) {
            // Row menus and other menu types pass through unchanged.
            if (e.MenuType == GridMenuType.Column) {
                foreach (DXMenuItem item in ((DXSubMenuItem) e.Menu).Items) {
                    // Commands are matched by the GridStringId stored in each item's Tag, not by
                    // caption text. Items with any other id keep their defaults.
                    switch (((DevExpress.XtraGrid.Localization.GridStringId) item.Tag)) {
                        case DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFit:
                        case DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFitAllColumns:
                        case DevExpress.XtraGrid.Localization.GridStringId.MenuColumnRemoveColumn:
                            item.Visible = false;
                            break;

                        case DevExpress.XtraGrid.Localization.GridStringId.MenuColumnColumnCustomization: 
                            item.BeginGroup = true;
                            break;
                    }
                }
            }
            return;
        }

        /// <summary>
        /// The distance and its unit label are editable only while discarding close points is
        /// turned on.
        /// </summary>
        private void UpdateControls() {
            // Unchecking disables the spin edit and its label together. Save still writes the spin
            // edit's value either way.
            this.spinEditClosePointsDistance.Enabled = this.checkEditDiscardClosePoints.Checked;
            this.labelMeters.Enabled = this.checkEditDiscardClosePoints.Checked;
        }

        /// <summary>
        /// Rebuilds the colour rows on each call. The order of adds is the row order in the grid.
        /// </summary>
        void ISettingsControl.Restore() {
            // A new list replaces any earlier one, so in-memory colour edits that were never saved
            // are dropped when Restore runs again.
            this.colorItemList = new List<MapColorItem>();
            this.colorItemList.Add(new MapColorItem(MapColorId.Arrow, GTStringId.Caption_ColorArrow));
            this.colorItemList.Add(new MapColorItem(MapColorId.MeasurerLine, GTStringId.Caption_ColorMeasurerLine));
            this.colorItemList.Add(new MapColorItem(MapColorId.MeasurerPoint, GTStringId.Caption_ColorMeasurerPoint));
            this.colorItemList.Add(new MapColorItem(MapColorId.Line, GTStringId.Caption_ColorLine));
            this.colorItemList.Add(new MapColorItem(MapColorId.OutsideUnitMarker, GTStringId.Caption_ColorOutsideUnitMarker));
            this.colorItemList.Add(new MapColorItem(MapColorId.Point, GTStringId.Caption_ColorPoint));
            this.colorItemList.Add(new MapColorItem(MapColorId.SelectedArrow, GTStringId.Caption_ColorSelectedArrow));
            this.colorItemList.Add(new MapColorItem(MapColorId.SelectedLine, GTStringId.Caption_ColorSelectedLine));
            this.colorItemList.Add(new MapColorItem(MapColorId.SelectedPoint, GTStringId.Caption_ColorSelectedPoint));
            this.colorItemList.Add(new MapColorItem(MapColorId.SelectedUnitMarker, GTStringId.Caption_ColorSelectedUnitMarker));
            this.colorItemList.Add(new MapColorItem(MapColorId.UnitMarker, GTStringId.Caption_ColorUnitMarker));
            // The DisplayName and Color columns read those properties from each item, in the order
            // the items were added.
            this.gridControl.DataSource = this.colorItemList;
            // Save later writes directly into this config object.
            MapSettingsConfig sendLimits = GTClient.Instance.Config.Settings.Map;
            // Formatting with the current culture can give "0,5" for 0.5 under a comma-decimal
            // culture. Save parses that text back with the same culture.
            this.textBoxCorrectionLat.Text = sendLimits.CorrectionLatitude.ToString(System.Globalization.CultureInfo.CurrentCulture);
            this.textBoxCorrectionLon.Text = sendLimits.CorrectionLongitude.ToString(System.Globalization.CultureInfo.CurrentCulture);
            this.checkBoxDrawOutsideUnitMarkers.Checked = sendLimits.DrawOutsideUnitMarkers;
            this.checkEditDrawNumbersOnUnitMarkers.Checked = sendLimits.DrawNumbersOnUnitMarkers;
            // The combo holds the strategy objects themselves. Save reads the Format back from the
            // selected one.
            this.cbCoordinateDisplayUnits.Properties.Items.Add(new CoordinateDegreesDisplayStrategy());
            this.cbCoordinateDisplayUnits.Properties.Items.Add(new CoordinateDegreesMinutesSecondsDisplayStrategy());
            // Fallback selection when no listed strategy matches the saved format.
            this.cbCoordinateDisplayUnits.SelectedIndex = 0;
            // Format is compared with ==. The first matching strategy is selected; if none
            // matches, index 0 stays selected.
            foreach (CoordinateDisplayStrategy strategy in this.cbCoordinateDisplayUnits.Properties.Items) {
                if (strategy.Format == sendLimits.CoordinateDisplayFormat) {
                    this.cbCoordinateDisplayUnits.SelectedItem = strategy;
                    break;
                }
            }
            // The close-point options come from the server config, not the map config.
            this.checkEditDiscardClosePoints.Checked = FormSettings.ServerConfig.DiscardClosePoints;
            // The config value is assigned as is. The designer limits the editor to 1–10000.
            this.spinEditClosePointsDistance.Value = FormSettings.ServerConfig.ClosePointsDistance;
            // Still needed after setting Checked, because CheckedChanged does not fire when the
            // stored value equals the current one.
            this.UpdateControls();
        }

        /// <summary>
        /// Copies every editor value back to the same two config objects that Restore read from.
        /// Values are not checked here beyond what the editors themselves enforce.
        /// </summary>
        void ISettingsControl.Save() {
            // Colour items are saved first, whether or not they were edited.
            foreach (MapColorItem item in this.colorItemList) {
                item.Save();
            }
            MapSettingsConfig sendLimits = GTClient.Instance.Config.Settings.Map;
            double newCorrectionLatitude;
            double newCorrectionLongitude;
            // Parsed with the same culture used in Restore, so the text shown there round-trips.
            // The TryParse result is ignored: empty or unparsable text leaves the out value at 0,
            // and 0 is what gets stored.
            double.TryParse(this.textBoxCorrectionLat.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out newCorrectionLatitude);
            double.TryParse(this.textBoxCorrectionLon.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out newCorrectionLongitude);
            sendLimits.CorrectionLatitude = newCorrectionLatitude;
            sendLimits.CorrectionLongitude = newCorrectionLongitude;
            // Never null here, because Restore selects index 0 and the editor's text box is
            // disabled, so only listed strategies can be chosen.
            sendLimits.CoordinateDisplayFormat = ((CoordinateDisplayStrategy)this.cbCoordinateDisplayUnits.SelectedItem).Format;
            sendLimits.DrawOutsideUnitMarkers = this.checkBoxDrawOutsideUnitMarkers.Checked;
            sendLimits.DrawNumbersOnUnitMarkers = this.checkEditDrawNumbersOnUnitMarkers.Checked;
            // Written to the server config, where Restore read it from.
            FormSettings.ServerConfig.DiscardClosePoints = this.checkEditDiscardClosePoints.Checked;
            // IsFloatValue is false and the designer limits the value to 1–10000, so the cast
            // drops no fraction.
            FormSettings.ServerConfig.ClosePointsDistance = (int) this.spinEditClosePointsDistance.Value;
            return;
        }

        /// <summary>
        /// There is nothing to release or undo when the page closes.
        /// </summary>
        void ISettingsControl.Closing() {
            return;
        }

        /// <summary>
        /// Disposes the component container when one exists, then lets the base control dispose its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            return;
        }

        /// <summary>
        /// Layout and most texts come from the resource file through ApplyResources. The code
        /// connects the Click events of the colour and defaults buttons, the grid view's
        /// PopupMenuShowing event and the discard checkbox's CheckedChanged event. The grid cannot
        /// add, delete, group, filter or move columns, and the DisplayName column cannot be edited
        /// or focused. This leaves the Color column, with its colour editor, as the only cell the
        /// user can edit. The coordinate combo has its text editor disabled. The distance spin edit
        /// accepts only whole numbers from 1 to 10000.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RalleLor.GuardTracker.Client.Settings.MapsSettings));
            this.buttonColor = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.groupBoxColors = new DevExpress.XtraEditors.GroupControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new RalleLor.GuardTracker.Client.Utils.NonValidatedGridView();
            this.colDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colColor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemColorEdit = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.groupBoxCorrections = new DevExpress.XtraEditors.GroupControl();
            this.textBoxCorrectionLon = new DevExpress.XtraEditors.TextEdit();
            this.textBoxCorrectionLat = new DevExpress.XtraEditors.TextEdit();
            this.labelLon = new DevExpress.XtraEditors.LabelControl();
            this.labelLat = new DevExpress.XtraEditors.LabelControl();
            this.cbCoordinateDisplayUnits = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblCoordinateDisplayUnits = new DevExpress.XtraEditors.LabelControl();
            this.checkBoxDrawOutsideUnitMarkers = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDrawNumbersOnUnitMarkers = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDiscardClosePoints = new DevExpress.XtraEditors.CheckEdit();
            this.spinEditClosePointsDistance = new DevExpress.XtraEditors.SpinEdit();
            this.labelMeters = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize) (this.groupBoxColors)).BeginInit();
            this.groupBoxColors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.repositoryItemColorEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.groupBoxCorrections)).BeginInit();
            this.groupBoxCorrections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.textBoxCorrectionLon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.textBoxCorrectionLat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.cbCoordinateDisplayUnits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.checkBoxDrawOutsideUnitMarkers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.checkEditDrawNumbersOnUnitMarkers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.checkEditDiscardClosePoints.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.spinEditClosePointsDistance.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonColor
            // 
            this.buttonColor.AccessibleDescription = null;
            this.buttonColor.AccessibleName = null;
            resources.ApplyResources(this.buttonColor, "buttonColor");
            this.buttonColor.BackgroundImage = null;
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // buttonDefaults
            // 
            this.buttonDefaults.AccessibleDescription = null;
            this.buttonDefaults.AccessibleName = null;
            resources.ApplyResources(this.buttonDefaults, "buttonDefaults");
            this.buttonDefaults.BackgroundImage = null;
            this.buttonDefaults.Name = "buttonDefaults";
            this.buttonDefaults.Click += new System.EventHandler(this.buttonDefaults_Click);
            // 
            // groupBoxColors
            // 
            this.groupBoxColors.AccessibleDescription = null;
            this.groupBoxColors.AccessibleName = null;
            resources.ApplyResources(this.groupBoxColors, "groupBoxColors");
            this.groupBoxColors.Controls.Add(this.gridControl);
            this.groupBoxColors.Controls.Add(this.buttonDefaults);
            this.groupBoxColors.Controls.Add(this.buttonColor);
            this.groupBoxColors.Name = "groupBoxColors";
            // 
            // gridControl
            // 
            this.gridControl.AccessibleDescription = null;
            this.gridControl.AccessibleName = null;
            resources.ApplyResources(this.gridControl, "gridControl");
            this.gridControl.BackgroundImage = null;
            // 
            // gridControl.EmbeddedNavigator
            // 
            this.gridControl.EmbeddedNavigator.AccessibleDescription = null;
            this.gridControl.EmbeddedNavigator.AccessibleName = null;
            this.gridControl.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean) (resources.GetObject("gridControl.EmbeddedNavigator.AllowHtmlTextInToolTip")));
            this.gridControl.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("gridControl.EmbeddedNavigator.Anchor")));
            this.gridControl.EmbeddedNavigator.BackgroundImage = null;
            this.gridControl.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout) (resources.GetObject("gridControl.EmbeddedNavigator.BackgroundImageLayout")));
            this.gridControl.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("gridControl.EmbeddedNavigator.ImeMode")));
            this.gridControl.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation) (resources.GetObject("gridControl.EmbeddedNavigator.TextLocation")));
            this.gridControl.EmbeddedNavigator.ToolTip = ((string) (resources.GetObject("gridControl.EmbeddedNavigator.ToolTip")));
            this.gridControl.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType) (resources.GetObject("gridControl.EmbeddedNavigator.ToolTipIconType")));
            this.gridControl.EmbeddedNavigator.ToolTipTitle = ((string) (resources.GetObject("gridControl.EmbeddedNavigator.ToolTipTitle")));
            this.gridControl.Font = null;
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemColorEdit});
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            resources.ApplyResources(this.gridView, "gridView");
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDisplayName,
            this.colColor});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsFind.AllowFindPanel = false;
            this.gridView.OptionsNavigation.UseTabKey = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView_PopupMenuShowing);
            // 
            // colDisplayName
            // 
            resources.ApplyResources(this.colDisplayName, "colDisplayName");
            this.colDisplayName.FieldName = "DisplayName";
            this.colDisplayName.Name = "colDisplayName";
            this.colDisplayName.OptionsColumn.AllowEdit = false;
            this.colDisplayName.OptionsColumn.AllowFocus = false;
            // 
            // colColor
            // 
            resources.ApplyResources(this.colColor, "colColor");
            this.colColor.ColumnEdit = this.repositoryItemColorEdit;
            this.colColor.FieldName = "Color";
            this.colColor.Name = "colColor";
            // 
            // repositoryItemColorEdit
            // 
            this.repositoryItemColorEdit.AccessibleDescription = null;
            this.repositoryItemColorEdit.AccessibleName = null;
            resources.ApplyResources(this.repositoryItemColorEdit, "repositoryItemColorEdit");
            this.repositoryItemColorEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) (resources.GetObject("repositoryItemColorEdit.Buttons"))))});
            this.repositoryItemColorEdit.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType) (resources.GetObject("repositoryItemColorEdit.Mask.AutoComplete")));
            this.repositoryItemColorEdit.Mask.BeepOnError = ((bool) (resources.GetObject("repositoryItemColorEdit.Mask.BeepOnError")));
            this.repositoryItemColorEdit.Mask.EditMask = ((string) (resources.GetObject("repositoryItemColorEdit.Mask.EditMask")));
            this.repositoryItemColorEdit.Mask.IgnoreMaskBlank = ((bool) (resources.GetObject("repositoryItemColorEdit.Mask.IgnoreMaskBlank")));
            this.repositoryItemColorEdit.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType) (resources.GetObject("repositoryItemColorEdit.Mask.MaskType")));
            this.repositoryItemColorEdit.Mask.PlaceHolder = ((char) (resources.GetObject("repositoryItemColorEdit.Mask.PlaceHolder")));
            this.repositoryItemColorEdit.Mask.SaveLiteral = ((bool) (resources.GetObject("repositoryItemColorEdit.Mask.SaveLiteral")));
            this.repositoryItemColorEdit.Mask.ShowPlaceHolders = ((bool) (resources.GetObject("repositoryItemColorEdit.Mask.ShowPlaceHolders")));
            this.repositoryItemColorEdit.Mask.UseMaskAsDisplayFormat = ((bool) (resources.GetObject("repositoryItemColorEdit.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemColorEdit.Name = "repositoryItemColorEdit";
            // 
            // groupBoxCorrections
            // 
            this.groupBoxCorrections.AccessibleDescription = null;
            this.groupBoxCorrections.AccessibleName = null;
            resources.ApplyResources(this.groupBoxCorrections, "groupBoxCorrections");
            this.groupBoxCorrections.Controls.Add(this.textBoxCorrectionLon);
            this.groupBoxCorrections.Controls.Add(this.textBoxCorrectionLat);
            this.groupBoxCorrections.Controls.Add(this.labelLon);
            this.groupBoxCorrections.Controls.Add(this.labelLat);
            this.groupBoxCorrections.Name = "groupBoxCorrections";
            // 
            // textBoxCorrectionLon
            // 
            resources.ApplyResources(this.textBoxCorrectionLon, "textBoxCorrectionLon");
            this.textBoxCorrectionLon.BackgroundImage = null;
            this.textBoxCorrectionLon.EditValue = null;
            this.textBoxCorrectionLon.Name = "textBoxCorrectionLon";
            this.textBoxCorrectionLon.Properties.AccessibleDescription = null;
            this.textBoxCorrectionLon.Properties.AccessibleName = null;
            this.textBoxCorrectionLon.Properties.AutoHeight = ((bool) (resources.GetObject("textBoxCorrectionLon.Properties.AutoHeight")));
            this.textBoxCorrectionLon.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType) (resources.GetObject("textBoxCorrectionLon.Properties.Mask.AutoComplete")));
            this.textBoxCorrectionLon.Properties.Mask.BeepOnError = ((bool) (resources.GetObject("textBoxCorrectionLon.Properties.Mask.BeepOnError")));
            this.textBoxCorrectionLon.Properties.Mask.EditMask = ((string) (resources.GetObject("textBoxCorrectionLon.Properties.Mask.EditMask")));
            this.textBoxCorrectionLon.Properties.Mask.IgnoreMaskBlank = ((bool) (resources.GetObject("textBoxCorrectionLon.Properties.Mask.IgnoreMaskBlank")));
            this.textBoxCorrectionLon.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType) (resources.GetObject("textBoxCorrectionLon.Properties.Mask.MaskType")));
            this.textBoxCorrectionLon.Properties.Mask.PlaceHolder = ((char) (resources.GetObject("textBoxCorrectionLon.Properties.Mask.PlaceHolder")));
            this.textBoxCorrectionLon.Properties.Mask.SaveLiteral = ((bool) (resources.GetObject("textBoxCorrectionLon.Properties.Mask.SaveLiteral")));
            this.textBoxCorrectionLon.Properties.Mask.ShowPlaceHolders = ((bool) (resources.GetObject("textBoxCorrectionLon.Properties.Mask.ShowPlaceHolders")));
            this.textBoxCorrectionLon.Properties.Mask.UseMaskAsDisplayFormat = ((bool) (resources.GetObject("textBoxCorrectionLon.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textBoxCorrectionLon.Properties.NullValuePrompt = ((string) (resources.GetObject("textBoxCorrectionLon.Properties.NullValuePrompt")));
            this.textBoxCorrectionLon.Properties.NullValuePromptShowForEmptyValue = ((bool) (resources.GetObject("textBoxCorrectionLon.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // textBoxCorrectionLat
            // 
            resources.ApplyResources(this.textBoxCorrectionLat, "textBoxCorrectionLat");
            this.textBoxCorrectionLat.BackgroundImage = null;
            this.textBoxCorrectionLat.EditValue = null;
            this.textBoxCorrectionLat.Name = "textBoxCorrectionLat";
            this.textBoxCorrectionLat.Properties.AccessibleDescription = null;
            this.textBoxCorrectionLat.Properties.AccessibleName = null;
            this.textBoxCorrectionLat.Properties.AutoHeight = ((bool) (resources.GetObject("textBoxCorrectionLat.Properties.AutoHeight")));
            this.textBoxCorrectionLat.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType) (resources.GetObject("textBoxCorrectionLat.Properties.Mask.AutoComplete")));
            this.textBoxCorrectionLat.Properties.Mask.BeepOnError = ((bool) (resources.GetObject("textBoxCorrectionLat.Properties.Mask.BeepOnError")));
            this.textBoxCorrectionLat.Properties.Mask.EditMask = ((string) (resources.GetObject("textBoxCorrectionLat.Properties.Mask.EditMask")));
            this.textBoxCorrectionLat.Properties.Mask.IgnoreMaskBlank = ((bool) (resources.GetObject("textBoxCorrectionLat.Properties.Mask.IgnoreMaskBlank")));
            this.textBoxCorrectionLat.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType) (resources.GetObject("textBoxCorrectionLat.Properties.Mask.MaskType")));
            this.textBoxCorrectionLat.Properties.Mask.PlaceHolder = ((char) (resources.GetObject("textBoxCorrectionLat.Properties.Mask.PlaceHolder")));
            this.textBoxCorrectionLat.Properties.Mask.SaveLiteral = ((bool) (resources.GetObject("textBoxCorrectionLat.Properties.Mask.SaveLiteral")));
            this.textBoxCorrectionLat.Properties.Mask.ShowPlaceHolders = ((bool) (resources.GetObject("textBoxCorrectionLat.Properties.Mask.ShowPlaceHolders")));
            this.textBoxCorrectionLat.Properties.Mask.UseMaskAsDisplayFormat = ((bool) (resources.GetObject("textBoxCorrectionLat.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textBoxCorrectionLat.Properties.NullValuePrompt = ((string) (resources.GetObject("textBoxCorrectionLat.Properties.NullValuePrompt")));
            this.textBoxCorrectionLat.Properties.NullValuePromptShowForEmptyValue = ((bool) (resources.GetObject("textBoxCorrectionLat.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelLon
            // 
            this.labelLon.AccessibleDescription = null;
            this.labelLon.AccessibleName = null;
            resources.ApplyResources(this.labelLon, "labelLon");
            this.labelLon.Name = "labelLon";
            // 
            // labelLat
            // 
            this.labelLat.AccessibleDescription = null;
            this.labelLat.AccessibleName = null;
            resources.ApplyResources(this.labelLat, "labelLat");
            this.labelLat.Name = "labelLat";
            // 
            // cbCoordinateDisplayUnits
            // 
            resources.ApplyResources(this.cbCoordinateDisplayUnits, "cbCoordinateDisplayUnits");
            this.cbCoordinateDisplayUnits.BackgroundImage = null;
            this.cbCoordinateDisplayUnits.EditValue = null;
            this.cbCoordinateDisplayUnits.Name = "cbCoordinateDisplayUnits";
            this.cbCoordinateDisplayUnits.Properties.AccessibleDescription = null;
            this.cbCoordinateDisplayUnits.Properties.AccessibleName = null;
            this.cbCoordinateDisplayUnits.Properties.AutoHeight = ((bool) (resources.GetObject("cbCoordinateDisplayUnits.Properties.AutoHeight")));
            this.cbCoordinateDisplayUnits.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) (resources.GetObject("cbCoordinateDisplayUnits.Properties.Buttons"))))});
            this.cbCoordinateDisplayUnits.Properties.NullValuePrompt = ((string) (resources.GetObject("cbCoordinateDisplayUnits.Properties.NullValuePrompt")));
            this.cbCoordinateDisplayUnits.Properties.NullValuePromptShowForEmptyValue = ((bool) (resources.GetObject("cbCoordinateDisplayUnits.Properties.NullValuePromptShowForEmptyValue")));
            this.cbCoordinateDisplayUnits.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblCoordinateDisplayUnits
            // 
            this.lblCoordinateDisplayUnits.AccessibleDescription = null;
            this.lblCoordinateDisplayUnits.AccessibleName = null;
            resources.ApplyResources(this.lblCoordinateDisplayUnits, "lblCoordinateDisplayUnits");
            this.lblCoordinateDisplayUnits.Name = "lblCoordinateDisplayUnits";
            // 
            // checkBoxDrawOutsideUnitMarkers
            // 
            resources.ApplyResources(this.checkBoxDrawOutsideUnitMarkers, "checkBoxDrawOutsideUnitMarkers");
            this.checkBoxDrawOutsideUnitMarkers.BackgroundImage = null;
            this.checkBoxDrawOutsideUnitMarkers.Name = "checkBoxDrawOutsideUnitMarkers";
            this.checkBoxDrawOutsideUnitMarkers.Properties.AccessibleDescription = null;
            this.checkBoxDrawOutsideUnitMarkers.Properties.AccessibleName = null;
            this.checkBoxDrawOutsideUnitMarkers.Properties.AutoHeight = ((bool) (resources.GetObject("checkBoxDrawOutsideUnitMarkers.Properties.AutoHeight")));
            this.checkBoxDrawOutsideUnitMarkers.Properties.AutoWidth = true;
            this.checkBoxDrawOutsideUnitMarkers.Properties.Caption = ((string) (resources.GetObject("checkBoxDrawOutsideUnitMarkers.Properties.Caption")));
            this.checkBoxDrawOutsideUnitMarkers.Properties.DisplayValueChecked = ((string) (resources.GetObject("checkBoxDrawOutsideUnitMarkers.Properties.DisplayValueChecked")));
            this.checkBoxDrawOutsideUnitMarkers.Properties.DisplayValueGrayed = ((string) (resources.GetObject("checkBoxDrawOutsideUnitMarkers.Properties.DisplayValueGrayed")));
            this.checkBoxDrawOutsideUnitMarkers.Properties.DisplayValueUnchecked = ((string) (resources.GetObject("checkBoxDrawOutsideUnitMarkers.Properties.DisplayValueUnchecked")));
            // 
            // checkEditDrawNumbersOnUnitMarkers
            // 
            resources.ApplyResources(this.checkEditDrawNumbersOnUnitMarkers, "checkEditDrawNumbersOnUnitMarkers");
            this.checkEditDrawNumbersOnUnitMarkers.BackgroundImage = null;
            this.checkEditDrawNumbersOnUnitMarkers.Name = "checkEditDrawNumbersOnUnitMarkers";
            this.checkEditDrawNumbersOnUnitMarkers.Properties.AccessibleDescription = null;
            this.checkEditDrawNumbersOnUnitMarkers.Properties.AccessibleName = null;
            this.checkEditDrawNumbersOnUnitMarkers.Properties.AutoHeight = ((bool) (resources.GetObject("checkEditDrawNumbersOnUnitMarkers.Properties.AutoHeight")));
            this.checkEditDrawNumbersOnUnitMarkers.Properties.AutoWidth = true;
            this.checkEditDrawNumbersOnUnitMarkers.Properties.Caption = ((string) (resources.GetObject("checkEditDrawNumbersOnUnitMarkers.Properties.Caption")));
            this.checkEditDrawNumbersOnUnitMarkers.Properties.DisplayValueChecked = ((string) (resources.GetObject("checkEditDrawNumbersOnUnitMarkers.Properties.DisplayValueChecked")));
            this.checkEditDrawNumbersOnUnitMarkers.Properties.DisplayValueGrayed = ((string) (resources.GetObject("checkEditDrawNumbersOnUnitMarkers.Properties.DisplayValueGrayed")));
            this.checkEditDrawNumbersOnUnitMarkers.Properties.DisplayValueUnchecked = ((string) (resources.GetObject("checkEditDrawNumbersOnUnitMarkers.Properties.DisplayValueUnchecked")));
            // 
            // checkEditDiscardClosePoints
            // 
            resources.ApplyResources(this.checkEditDiscardClosePoints, "checkEditDiscardClosePoints");
            this.checkEditDiscardClosePoints.BackgroundImage = null;
            this.checkEditDiscardClosePoints.Name = "checkEditDiscardClosePoints";
            this.checkEditDiscardClosePoints.Properties.AccessibleDescription = null;
            this.checkEditDiscardClosePoints.Properties.AccessibleName = null;
            this.checkEditDiscardClosePoints.Properties.AutoHeight = ((bool) (resources.GetObject("checkEditDiscardClosePoints.Properties.AutoHeight")));
            this.checkEditDiscardClosePoints.Properties.AutoWidth = true;
            this.checkEditDiscardClosePoints.Properties.Caption = ((string) (resources.GetObject("checkEditDiscardClosePoints.Properties.Caption")));
            this.checkEditDiscardClosePoints.Properties.DisplayValueChecked = ((string) (resources.GetObject("checkEditDiscardClosePoints.Properties.DisplayValueChecked")));
            this.checkEditDiscardClosePoints.Properties.DisplayValueGrayed = ((string) (resources.GetObject("checkEditDiscardClosePoints.Properties.DisplayValueGrayed")));
            this.checkEditDiscardClosePoints.Properties.DisplayValueUnchecked = ((string) (resources.GetObject("checkEditDiscardClosePoints.Properties.DisplayValueUnchecked")));
            this.checkEditDiscardClosePoints.CheckedChanged += new System.EventHandler(this.checkEditDiscardClosePoints_CheckedChanged);
            // 
            // spinEditClosePointsDistance
            // 
            resources.ApplyResources(this.spinEditClosePointsDistance, "spinEditClosePointsDistance");
            this.spinEditClosePointsDistance.BackgroundImage = null;
            this.spinEditClosePointsDistance.Name = "spinEditClosePointsDistance";
            this.spinEditClosePointsDistance.Properties.AccessibleDescription = null;
            this.spinEditClosePointsDistance.Properties.AccessibleName = null;
            this.spinEditClosePointsDistance.Properties.AutoHeight = ((bool) (resources.GetObject("spinEditClosePointsDistance.Properties.AutoHeight")));
            this.spinEditClosePointsDistance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditClosePointsDistance.Properties.IsFloatValue = false;
            this.spinEditClosePointsDistance.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType) (resources.GetObject("spinEditClosePointsDistance.Properties.Mask.AutoComplete")));
            this.spinEditClosePointsDistance.Properties.Mask.BeepOnError = ((bool) (resources.GetObject("spinEditClosePointsDistance.Properties.Mask.BeepOnError")));
            this.spinEditClosePointsDistance.Properties.Mask.EditMask = ((string) (resources.GetObject("spinEditClosePointsDistance.Properties.Mask.EditMask")));
            this.spinEditClosePointsDistance.Properties.Mask.IgnoreMaskBlank = ((bool) (resources.GetObject("spinEditClosePointsDistance.Properties.Mask.IgnoreMaskBlank")));
            this.spinEditClosePointsDistance.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType) (resources.GetObject("spinEditClosePointsDistance.Properties.Mask.MaskType")));
            this.spinEditClosePointsDistance.Properties.Mask.PlaceHolder = ((char) (resources.GetObject("spinEditClosePointsDistance.Properties.Mask.PlaceHolder")));
            this.spinEditClosePointsDistance.Properties.Mask.SaveLiteral = ((bool) (resources.GetObject("spinEditClosePointsDistance.Properties.Mask.SaveLiteral")));
            this.spinEditClosePointsDistance.Properties.Mask.ShowPlaceHolders = ((bool) (resources.GetObject("spinEditClosePointsDistance.Properties.Mask.ShowPlaceHolders")));
            this.spinEditClosePointsDistance.Properties.Mask.UseMaskAsDisplayFormat = ((bool) (resources.GetObject("spinEditClosePointsDistance.Properties.Mask.UseMaskAsDisplayFormat")));
            this.spinEditClosePointsDistance.Properties.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.spinEditClosePointsDistance.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinEditClosePointsDistance.Properties.NullValuePrompt = ((string) (resources.GetObject("spinEditClosePointsDistance.Properties.NullValuePrompt")));
            this.spinEditClosePointsDistance.Properties.NullValuePromptShowForEmptyValue = ((bool) (resources.GetObject("spinEditClosePointsDistance.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelMeters
            // 
            this.labelMeters.AccessibleDescription = null;
            this.labelMeters.AccessibleName = null;
            resources.ApplyResources(this.labelMeters, "labelMeters");
            this.labelMeters.Name = "labelMeters";
            // 
            // MapsSettings
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.labelMeters);
            this.Controls.Add(this.spinEditClosePointsDistance);
            this.Controls.Add(this.checkEditDiscardClosePoints);
            this.Controls.Add(this.checkEditDrawNumbersOnUnitMarkers);
            this.Controls.Add(this.checkBoxDrawOutsideUnitMarkers);
            this.Controls.Add(this.lblCoordinateDisplayUnits);
            this.Controls.Add(this.cbCoordinateDisplayUnits);
            this.Controls.Add(this.groupBoxCorrections);
            this.Controls.Add(this.groupBoxColors);
            this.Name = "MapsSettings";
            ((System.ComponentModel.ISupportInitialize) (this.groupBoxColors)).EndInit();
            this.groupBoxColors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.repositoryItemColorEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.groupBoxCorrections)).EndInit();
            this.groupBoxCorrections.ResumeLayout(false);
            this.groupBoxCorrections.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.textBoxCorrectionLon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.textBoxCorrectionLat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.cbCoordinateDisplayUnits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.checkBoxDrawOutsideUnitMarkers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.checkEditDrawNumbersOnUnitMarkers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.checkEditDiscardClosePoints.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.spinEditClosePointsDistance.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
