/*
 * Lets the user choose building and car units, each kind shown in its own tab as a checked list
 * sorted by caption. The constructor takes the client's unit list, splits it by UnitType and binds
 * each sorted array as the data source of its list. OnLoad clears both lists, then checks every
 * item whose id is already in selectedUnitIdList. Pressing OK rebuilds that list from the checked
 * items of both tabs, and GetSelectedUnitIdList returns a copy of it. Cancel has no handler, so it
 * leaves the list unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Reports
{
    public class UnitFilterForm : XtraForm
    {
        private XtraTabControl tabControl;
        private XtraTabPage tabPageBuilding;
        private XtraTabPage tabPageCar;
        private CheckedListBoxControl checkedListBoxBuilding;
        private CheckedListBoxControl checkedListBoxCar;
        private SimpleButton buttonSelectAll;
        private SimpleButton buttonResetAll;
        private LabelControl labelOperation;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonCancel;

        /// <summary>
        /// Filled only by the OK handler, buildings first and then cars; empty until OK is pressed.
        /// </summary>
        private readonly List<ObjectId> selectedUnitIdList = new List<ObjectId>();

        private Container components = null;

        public UnitFilterForm()
        {
            InitializeComponent();

            if (DesignerUtils.IsDesignMode)
            {
                return;
            }

            IUnit[] unitList = GTClient.Instance.ObjectManager.Units;
            // Only Building and Car units are kept, so units of any other type appear in neither
            // tab.
            IUnit[] buildingList = unitList
                .Where(unit => unit.UnitType == UnitType.Building)
                .OrderBy(building => building.GetCaption()).ToArray();
            IUnit[] carList = unitList
                .Where(unit => unit.UnitType == UnitType.Car)
                .OrderBy(unit => unit.GetCaption()).ToArray();

            // OnLoad casts DataSource back to IUnit[] and treats array index i as list item i, so
            // these must stay plain arrays in this order.
            checkedListBoxBuilding.DataSource = buildingList;
            checkedListBoxCar.DataSource = carList;
        }

        public ObjectId[] GetSelectedUnitIdList()
        {
            return selectedUnitIdList.ToArray();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignerUtils.IsDesignMode)
            {
                return;
            }

            // Makes each control build its items from DataSource before the form is shown, so the
            // check calls below have items to act on.
            checkedListBoxBuilding.ForceInitialize();
            int buildingCount = checkedListBoxBuilding.ItemCount;
            checkedListBoxCar.ForceInitialize();
            int carCount = checkedListBoxCar.ItemCount;

            // Clearing first means that only ids found in selectedUnitIdList end up checked.
            checkedListBoxBuilding.UnCheckAll();
            IUnit[] buildingList = (IUnit[])checkedListBoxBuilding.DataSource;

            for (int index = 0; index < buildingList.Length; index++)
            {
                // Contains is a linear search, so this loop costs units times selected ids.
                if (selectedUnitIdList.Contains(buildingList[index].Id))
                {
                    checkedListBoxBuilding.SetItemChecked(index, true);
                }
            }

            checkedListBoxCar.UnCheckAll();
            IUnit[] carList = (IUnit[])checkedListBoxCar.DataSource;

            for (int index = 0; index < carList.Length; index++)
            {
                if (selectedUnitIdList.Contains(carList[index].Id))
                {
                    checkedListBoxCar.SetItemChecked(index, true);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Select All and Reset All act only on the visible tab; throws InternalException if the
        /// selected page is neither of the two.
        /// </summary>
        private CheckedListBoxControl GetCurrentCheckedListBox()
        {
            if (tabControl.SelectedTabPage == tabPageCar)
            {
                return checkedListBoxCar;
            }
            else
                if (tabControl.SelectedTabPage == tabPageBuilding)
                {
                    return checkedListBoxBuilding;
                }
                else
                {
                    throw new InternalException();
                }
        }

        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            CheckedListBoxControl listBox = GetCurrentCheckedListBox();
            listBox.CheckAll();
        }

        private void buttonResetAll_Click(object sender, EventArgs e)
        {
            CheckedListBoxControl listBox = GetCurrentCheckedListBox();
            listBox.UnCheckAll();
        }

        /// <summary>
        /// The button's DialogResult is OK, so this runs before the dialog reports OK to its
        /// caller. Clearing first stops repeated OK presses from adding duplicate ids.
        /// </summary>
        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            selectedUnitIdList.Clear();

            foreach (IUnit selectedUnit in checkedListBoxBuilding.CheckedItems)
            {
                selectedUnitIdList.Add(selectedUnit.Id);
            }

            foreach (IUnit selectedUnit in checkedListBoxCar.CheckedItems)
            {
                selectedUnitIdList.Add(selectedUnit.Id);
            }
        }

        /// <summary>
        /// Shows the same caption that the constructor sorts by, so the items appear in the order
        /// of their visible text.
        /// </summary>
        private void checkedListBoxCar_CustomItemDisplayText(object sender, CustomItemDisplayTextEventArgs e)
        {
            e.DisplayText = ((IUnit)e.Item).GetCaption();
        }

        private void checkedListBoxBuilding_CustomItemDisplayText(object sender, CustomItemDisplayTextEventArgs e)
        {
            e.DisplayText = ((IUnit)e.Item).GetCaption();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UnitFilterForm));
            this.tabControl = new XtraTabControl();
            this.tabPageCar = new XtraTabPage();
            this.checkedListBoxCar = new CheckedListBoxControl();
            this.tabPageBuilding = new XtraTabPage();
            this.checkedListBoxBuilding = new CheckedListBoxControl();
            this.buttonSelectAll = new SimpleButton();
            this.buttonResetAll = new SimpleButton();
            this.labelOperation = new LabelControl();
            this.simpleButtonOk = new SimpleButton();
            this.simpleButtonCancel = new SimpleButton();
            ((ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageCar.SuspendLayout();
            ((ISupportInitialize)(this.checkedListBoxCar)).BeginInit();
            this.tabPageBuilding.SuspendLayout();
            ((ISupportInitialize)(this.checkedListBoxBuilding)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPageCar;
            this.tabControl.TabPages.AddRange(new XtraTabPage[] {
                this.tabPageCar,
                this.tabPageBuilding});
            // 
            // tabPageCar
            // 
            this.tabPageCar.Controls.Add(this.checkedListBoxCar);
            this.tabPageCar.Name = "tabPageCar";
            resources.ApplyResources(this.tabPageCar, "tabPageCar");
            // 
            // checkedListBoxCar
            // 
            resources.ApplyResources(this.checkedListBoxCar, "checkedListBoxCar");
            this.checkedListBoxCar.Name = "checkedListBoxCar";
            this.checkedListBoxCar.CustomItemDisplayText += new CustomItemDisplayTextEventHandler(this.checkedListBoxCar_CustomItemDisplayText);
            // 
            // tabPageBuilding
            // 
            this.tabPageBuilding.Controls.Add(this.checkedListBoxBuilding);
            this.tabPageBuilding.Name = "tabPageBuilding";
            resources.ApplyResources(this.tabPageBuilding, "tabPageBuilding");
            // 
            // checkedListBoxBuilding
            // 
            resources.ApplyResources(this.checkedListBoxBuilding, "checkedListBoxBuilding");
            this.checkedListBoxBuilding.Name = "checkedListBoxBuilding";
            this.checkedListBoxBuilding.CustomItemDisplayText += new CustomItemDisplayTextEventHandler(this.checkedListBoxBuilding_CustomItemDisplayText);
            // 
            // buttonSelectAll
            // 
            resources.ApplyResources(this.buttonSelectAll, "buttonSelectAll");
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Click += new EventHandler(this.buttonSelectAll_Click);
            // 
            // buttonResetAll
            // 
            resources.ApplyResources(this.buttonResetAll, "buttonResetAll");
            this.buttonResetAll.Name = "buttonResetAll";
            this.buttonResetAll.Click += new EventHandler(this.buttonResetAll_Click);
            // 
            // labelOperation
            // 
            resources.ApplyResources(this.labelOperation, "labelOperation");
            this.labelOperation.Appearance.Options.UseTextOptions = true;
            this.labelOperation.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.labelOperation.LineVisible = true;
            this.labelOperation.Name = "labelOperation";
            // 
            // simpleButtonOk
            // 
            resources.ApplyResources(this.simpleButtonOk, "simpleButtonOk");
            this.simpleButtonOk.DialogResult = DialogResult.OK;
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Click += new EventHandler(this.simpleButtonOk_Click);
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            // 
            // UnitFilterForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.simpleButtonOk);
            this.Controls.Add(this.labelOperation);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.buttonResetAll);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnitFilterForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            ((ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageCar.ResumeLayout(false);
            ((ISupportInitialize)(this.checkedListBoxCar)).EndInit();
            this.tabPageBuilding.ResumeLayout(false);
            ((ISupportInitialize)(this.checkedListBoxBuilding)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
