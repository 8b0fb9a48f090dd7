/*
 * Edits the server's autopoll settings: whether it runs, a period in whole minutes and a list of
 * pattern commands. Restore copies the config into the controls and into a private list, and the
 * grid shows that list through a virtual list. Add and Delete change the list and then raise a
 * list change. Save writes the controls and the list back to the config. Restore must run before
 * Add, Delete or Save, because those use the list it creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders;
using RalleLor.GuardTracker.Client.Settings.Autopoll.RemoteCommandVirtualization;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Settings.Autopoll
{
    /// <summary>
    /// Settings page of the autopoll: whether it runs, its period in minutes, and the pattern
    /// commands the server sends to every unit at each poll. The page is built in code and needs no
    /// resources of its own.
    /// </summary>
    public class AutopollSettings : XtraUserControl, ISettingsControl
    {
        private CheckEdit checkEditEnabled;
        private SpinEdit spinEditPeriod;
        private LabelControl labelPeriodUnits;
        private GridControl gridControl;
        private GridView gridView;
        private GridColumn gridColumnTransport;
        private GridColumn gridColumnDescription;
        private ComboBoxEdit comboBoxCommandType;
        private SimpleButton buttonAdd;
        private SimpleButton buttonDelete;

        /// <summary>
        /// The pattern commands being edited; the grid shows them through virtualList.
        /// </summary>
        private List<RemoteCommand> patternCommands;
        /// <summary>
        /// Restore builds this over patternCommands, and the add and delete handlers call
        /// RaiseListChanged after each change to that list.
        /// </summary>
        private VirtualRemoteCommandList virtualList;

        public AutopollSettings()
        {
            InitializeComponent();

            checkEditEnabled.Text = GTLocalizer.GetString(GTStringId.Caption_AutopollEnabled);
            labelPeriodUnits.Text = GTLocalizer.GetString(GTStringId.Caption_Units_Minutes);
            // No caption id names the column, so the transport caption is taken from the
            // "Transport: {0}" tooltip line without its value.
            gridColumnTransport.Caption = string.Format(GTLocalizer.GetString(GTStringId.Caption_AutotrackingTransport), string.Empty).Trim().TrimEnd(':');
            buttonAdd.Text = GTLocalizer.GetString(GTStringId.Caption_Add);
            buttonDelete.Text = GTLocalizer.GetString(GTStringId.Caption_Delete);

            // The command types that may be polled: each has an autopoll caption of its own, and
            // each builder form accepts being opened with no units.
            comboBoxCommandType.Properties.Items.Add(new ComboItem<RemoteCommandType>(RemoteCommandType.RequestState, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_AutopollRequestState)));
            comboBoxCommandType.Properties.Items.Add(new ComboItem<RemoteCommandType>(RemoteCommandType.RequestLocation, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_AutopollRequestLocation)));
            comboBoxCommandType.Properties.Items.Add(new ComboItem<RemoteCommandType>(RemoteCommandType.RequestTrack, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_AutopollRequestTrack)));
            comboBoxCommandType.Properties.Items.Add(new ComboItem<RemoteCommandType>(RemoteCommandType.TestVoiceCall, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_AutopollTestVoiceCall)));
            comboBoxCommandType.Properties.Items.Add(new ComboItem<RemoteCommandType>(RemoteCommandType.SyncTime, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_AutopollSyncTime)));
            // The first type is preselected, so the Add handler has an item to read from the
            // start.
            comboBoxCommandType.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the server config into the page and creates the list and the grid source that the
        /// other handlers use.
        /// </summary>
        void ISettingsControl.Restore()
        {
            AutopollConfig config = FormSettings.ServerConfig.AutopollConfig;

            checkEditEnabled.Checked = config.AutopollEnabled;
            // A stored period of one hour gives 60 here, and Save turns the value back with
            // TimeSpan.FromMinutes.
            spinEditPeriod.Value = (decimal)config.AutopollPeriod.TotalMinutes;

            // PatternCommands stays null until patterns are first saved.
            patternCommands = config.PatternCommands == null ? new List<RemoteCommand>() : new List<RemoteCommand>(config.PatternCommands);
            // The list is a copy of the config's array, so Add and Delete change nothing in the
            // config until Save.
            virtualList = new VirtualRemoteCommandList(patternCommands);
            gridControl.DataSource = virtualList;
        }

        void ISettingsControl.Save()
        {
            AutopollConfig config = FormSettings.ServerConfig.AutopollConfig;

            config.AutopollEnabled = checkEditEnabled.Checked;
            // A spin value of 30 is saved as a half-hour period.
            config.AutopollPeriod = TimeSpan.FromMinutes((double)spinEditPeriod.Value);
            // The list is saved as a new array, so with no patterns the config gets an empty
            // array, not null.
            config.PatternCommands = patternCommands.ToArray();
        }

        void ISettingsControl.Closing()
        {
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The cast works because the constructor adds only ComboItem values of command types
            // to the combo box.
            RemoteCommandType commandType = ((ComboItem<RemoteCommandType>)comboBoxCommandType.SelectedItem).Value;

            // The builder form opens with no units and returns one pattern command, or null when
            // cancelled.
            RemoteCommand command = RemoteCommandBuilder.BuildCommand(commandType, RemoteCommandPriority.Auto, GTLocalizer.GetString(GTStringId.Caption_Add));
            if (command == null)
                return;

            // The server skips a pattern equal to one already queued for the unit, so an equal
            // pattern would never run.
            if (patternCommands.Any(patternCommand => patternCommand.PatternEquals(command)))
            {
                MsgHelper.Error(this, GTLocalizer.GetString(GTStringId.Caption_SameCommandAlreadyAdded));
                return;
            }

            patternCommands.Add(command);
            // Raised only after the list has changed, so the grid's source reports the added row.
            virtualList.RaiseListChanged();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // When no row is focused, or the focused row is not a RemoteCommand, nothing is
            // deleted.
            var command = gridView.GetFocusedRow() as RemoteCommand;
            if (command == null)
                return;

            // Remove takes out the first element that Equals the focused command.
            patternCommands.Remove(command);
            virtualList.RaiseListChanged();
        }

        /// <summary>
        /// Size is set first because the grid and the bottom controls are placed from Width and
        /// Height. The grid gets 460 − 24 = 436 by 360 − 66 − 42 = 252, and the combo box sits at y
        /// = 360 − 32 = 328.
        /// </summary>
        private void InitializeComponent()
        {
            checkEditEnabled = new CheckEdit();
            spinEditPeriod = new SpinEdit();
            labelPeriodUnits = new LabelControl();
            gridControl = new GridControl();
            gridView = new GridView();
            gridColumnTransport = new GridColumn();
            gridColumnDescription = new GridColumn();
            comboBoxCommandType = new ComboBoxEdit();
            buttonAdd = new SimpleButton();
            buttonDelete = new SimpleButton();
            SuspendLayout();
            Size = new Size(460, 360);
            // 
            // checkEditEnabled
            // 
            checkEditEnabled.Name = "checkEditEnabled";
            checkEditEnabled.Location = new Point(12, 12);
            checkEditEnabled.Size = new Size(300, 19);
            // 
            // spinEditPeriod
            // 
            spinEditPeriod.Name = "spinEditPeriod";
            spinEditPeriod.Location = new Point(12, 38);
            spinEditPeriod.Size = new Size(80, 20);
            spinEditPeriod.Properties.IsFloatValue = false;
            spinEditPeriod.Properties.MinValue = 1;
            // One week.
            spinEditPeriod.Properties.MaxValue = 10080;
            spinEditPeriod.Value = 5;
            // 
            // labelPeriodUnits
            // 
            labelPeriodUnits.Name = "labelPeriodUnits";
            labelPeriodUnits.Location = new Point(98, 41);
            // 
            // gridControl
            // 
            gridControl.Name = "gridControl";
            gridControl.Location = new Point(12, 66);
            gridControl.Size = new Size(Width - 24, Height - 66 - 42);
            gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridControl.MainView = gridView;
            gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView });
            // 
            // gridView
            // 
            gridView.Name = "gridView";
            gridView.GridControl = gridControl;
            gridView.Columns.AddRange(new GridColumn[] { gridColumnTransport, gridColumnDescription });
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsCustomization.AllowGroup = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ShowIndicator = false;
            // 
            // gridColumnTransport
            // 
            gridColumnTransport.Name = "gridColumnTransport";
            gridColumnTransport.FieldName = "Transport";
            gridColumnTransport.DisplayFormat.FormatType = FormatType.Custom;
            gridColumnTransport.DisplayFormat.FormatString = "{0}";
            gridColumnTransport.DisplayFormat.Format = new TransportFormatProvider();
            gridColumnTransport.Width = 100;
            gridColumnTransport.Visible = true;
            gridColumnTransport.VisibleIndex = 0;
            // 
            // gridColumnDescription
            // 
            gridColumnDescription.Name = "gridColumnDescription";
            gridColumnDescription.FieldName = "Description";
            // The description column has no caption id; its text names the command by itself.
            gridColumnDescription.OptionsColumn.ShowCaption = false;
            gridColumnDescription.Width = 300;
            gridColumnDescription.Visible = true;
            gridColumnDescription.VisibleIndex = 1;
            // 
            // comboBoxCommandType
            // 
            comboBoxCommandType.Name = "comboBoxCommandType";
            comboBoxCommandType.Location = new Point(12, Height - 32);
            comboBoxCommandType.Size = new Size(250, 20);
            comboBoxCommandType.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            comboBoxCommandType.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // buttonAdd
            // 
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Location = new Point(268, Height - 33);
            buttonAdd.Size = new Size(85, 23);
            buttonAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonAdd.Click += buttonAdd_Click;
            // 
            // buttonDelete
            // 
            buttonDelete.Name = "buttonDelete";
            buttonDelete.Location = new Point(359, Height - 33);
            buttonDelete.Size = new Size(85, 23);
            buttonDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonDelete.Click += buttonDelete_Click;
            // 
            // AutopollSettings
            // 
            Controls.Add(checkEditEnabled);
            Controls.Add(spinEditPeriod);
            Controls.Add(labelPeriodUnits);
            Controls.Add(gridControl);
            Controls.Add(comboBoxCommandType);
            Controls.Add(buttonAdd);
            Controls.Add(buttonDelete);
            Name = "AutopollSettings";
            ResumeLayout(false);
        }
    }
}
