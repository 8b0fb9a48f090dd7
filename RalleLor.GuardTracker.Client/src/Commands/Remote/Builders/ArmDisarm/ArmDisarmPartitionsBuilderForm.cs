/*
 * Lets the user choose Arm, Disarm or no command for each partition of one unit's device, then
 * turns those choices into an ArmDisarmPartitionsCommand. The choices are kept in
 * commandValueStorage. The same dictionary is passed to VirtualArmDisarmPartitionList and its
 * CommandPropertyDescriptor, so grid edits and the bulk buttons write to one place. When the
 * dictionary changes outside the grid, the list raises ListChanged so the grid reads it again, and
 * UpdateSendEnabled re-evaluates IsSendEnabled. GetPartitionNumbers reads the dictionary both to
 * decide whether Send is enabled and to build the command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.ArmDisarm.PartitionVirtualization;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.ArmDisarm
{
	internal partial class ArmDisarmPartitionsBuilderForm : BuilderForm
	{
		public ArmDisarmPartitionsBuilderForm()
		{
			InitializeComponent();
		}

		private readonly VirtualArmDisarmPartitionList virtualList;
		/// <summary>
		/// Keyed by partition. A missing key and a null value both mean the partition gets no
		/// command.
		/// </summary>
		private readonly Dictionary<IPartition, bool?> commandValueStorage = new Dictionary<IPartition, bool?>();
		private readonly ImageRepository imageRepository_16x16;

		public ArmDisarmPartitionsBuilderForm(IUnit unit, RemoteCommandPriority priority)
			: base(new[] { unit }, priority)
		{
			InitializeComponent();
			Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_ArmDisarmPartitions);

			imageRepository_16x16 = new ImageRepository(imageList_16x16);

			gridColumnArm.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ArmHeader);

			// The Arm column maps null to the no-data image, false to no image (-1) and true to
			// the Arm image.
			repositoryItemImageComboBoxArm.Items.Clear();
			repositoryItemImageComboBoxArm.Items.Add(
				new ImageComboBoxItem(null, imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NoData))
			);
			repositoryItemImageComboBoxArm.Items.Add(
				new ImageComboBoxItem(false, -1)
			);
			repositoryItemImageComboBoxArm.Items.Add(
				new ImageComboBoxItem(true, imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.Arm))
			);

			// The list gets this same dictionary instance, so values set here and values set
			// through the grid are seen by both.
			virtualList = new VirtualArmDisarmPartitionList(unit.Device, commandValueStorage);
			gridControl.DataSource = virtualList;
		}

		internal override RemoteCommandType CommandType
		{
			get { return RemoteCommandType.ArmDisarm; }
		}

		protected override bool IsSendEnabled
		{
			get
			{
				// Send is enabled once at least one partition has Arm or Disarm chosen. After
				// Reset All, both arrays are empty and Send is disabled.
				return GetPartitionNumbers(Unit, true).Length > 0 ||
				       GetPartitionNumbers(Unit, false).Length > 0;
			}
		}

		private IUnit Unit
		{
			get { return Units[0]; }
		}

		private void repositoryItemImageComboBoxCommand_QueryPopUp(object sender, CancelEventArgs e)
		{
			var comboBoxEdit = (ImageComboBoxEdit)sender;
			var itemCollection = comboBoxEdit.Properties.Items;

			itemCollection.BeginUpdate();
			try
			{
				itemCollection.Clear();

				// The items are rebuilt on each popup with localized captions: blank for null,
				// then Arm and then Disarm.
				itemCollection.Add(new ImageComboBoxItem(GetCommandDisplayText(null), null));
				itemCollection.Add(new ImageComboBoxItem(GetCommandDisplayText(true), true));
				itemCollection.Add(new ImageComboBoxItem(GetCommandDisplayText(false), false));
			}
			finally
			{
				itemCollection.EndUpdate();
			}
		}

		private void repositoryItemImageComboBoxCommand_EditValueChanged(object sender, EventArgs e)
		{
			// Pushes the editor's value into the row, which stores it in the dictionary, before
			// UpdateSendEnabled reads it. Without this step the Send state would reflect the
			// previous value.
			gridView.PostEditor();
			UpdateSendEnabled();
		}

		private void gridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			if (e.Column == gridColumnCommand)
			{
				var commandValue = (bool?)gridView.GetListSourceRowCellValue(e.ListSourceRowIndex, gridColumnCommand);
				e.DisplayText = GetCommandDisplayText(commandValue);
			}
		}

		private void DefaultController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			ToolTipHelper.HandleGridRowCellToolTips(gridControl, e);
		}

		private void simpleButtonArmAll_Click(object sender, EventArgs e)
		{
			foreach (var partition in Unit.Device.Partitions)
			{
				// The dictionary raises no change events, so the grid is refreshed explicitly
				// below.
				commandValueStorage[partition] = true;
			}

			virtualList.RaiseListChanged();
			UpdateSendEnabled();
		}

		private void simpleButtonDisarmAll_Click(object sender, EventArgs e)
		{
			foreach (var partition in Unit.Device.Partitions)
			{
				commandValueStorage[partition] = false;
			}

			virtualList.RaiseListChanged();
			UpdateSendEnabled();
		}

		private void simpleButtonResetAll_Click(object sender, EventArgs e)
		{
			// After clearing, no partition has a key, so each one reads back as null and shows as
			// empty text.
			commandValueStorage.Clear();

			virtualList.RaiseListChanged();
			UpdateSendEnabled();
		}

		private string GetCommandDisplayText(bool? commandValue)
		{
			if (commandValue == null)
				return string.Empty;

			return commandValue.Value
				? GTLocalizer.GetString(GTStringId.Command_Value_Arm)
				: GTLocalizer.GetString(GTStringId.Command_Value_Disarm);
		}

		/// <summary>
		/// Keeps, in device order, the partitions whose stored value equals arm, skipping missing
		/// and null entries. Example: with partitions 1, 2 and 3, where 1 = true and 3 = false, arm
		/// gives [1] and disarm gives [3].
		/// </summary>
		private int[] GetPartitionNumbers(IUnit unit, bool arm)
		{
			var partitionNumbers = new List<int>();
			foreach (var partition in Unit.Device.Partitions)
			{
				bool? commandValue;
				if (!commandValueStorage.TryGetValue(partition, out commandValue))
					continue;

				if (commandValue == null)
					continue;

				if (commandValue.Value == arm)
					partitionNumbers.Add(partition.Number);
			}

			return partitionNumbers.ToArray();
		}

		protected override RemoteCommand CreateCommandCore(IUnit unit)
		{
			var armPartitionNumbers = GetPartitionNumbers(unit, true);
			var disarmPartitionNumbers = GetPartitionNumbers(unit, false);

			return new ArmDisarmPartitionsCommand(unit.Id, DeliveryTransport, Priority, armPartitionNumbers, disarmPartitionNumbers);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The default tooltip controller is shared, so the handler is added on load and
			// removed on close to stop it firing for a closed form.
			ToolTipController.DefaultController.GetActiveObjectInfo += DefaultController_GetActiveObjectInfo;
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			ToolTipController.DefaultController.GetActiveObjectInfo -= DefaultController_GetActiveObjectInfo;
		}
	}
}
