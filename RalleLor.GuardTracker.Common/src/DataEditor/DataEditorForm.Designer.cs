namespace RalleLor.GuardTracker.Common.DataEditor
{
    partial class DataEditorForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataEditorForm));
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPageVehicles = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPageBuildings = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPageSensors = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPageSquads = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPageGroups = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPageResponsibles = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPageUsers = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPageModems = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPageModbusNets = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPageDesktops = new DevExpress.XtraTab.XtraTabPage();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl).BeginInit();
            xtraTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            resources.ApplyResources(layoutControl, "layoutControl");
            layoutControl.Controls.Add(simpleButtonCancel);
            layoutControl.Controls.Add(simpleButtonOk);
            layoutControl.Controls.Add(xtraTabControl);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            layoutControl.Root = layoutControlGroup1;
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(simpleButtonCancel, "simpleButtonCancel");
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.StyleController = layoutControl;
            // 
            // simpleButtonOk
            // 
            resources.ApplyResources(simpleButtonOk, "simpleButtonOk");
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.StyleController = layoutControl;
            simpleButtonOk.Click += new System.EventHandler(simpleButtonOk_Click);
            // 
            // xtraTabControl
            // 
            resources.ApplyResources(xtraTabControl, "xtraTabControl");
            xtraTabControl.Name = "xtraTabControl";
            xtraTabControl.SelectedTabPage = xtraTabPageVehicles;
            xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPageVehicles, xtraTabPageBuildings, xtraTabPageSensors, xtraTabPageSquads, xtraTabPageGroups, xtraTabPageResponsibles, xtraTabPageUsers, xtraTabPageModems, xtraTabPageModbusNets, xtraTabPageDesktops });
            xtraTabControl.SelectedPageChanging += xtraTabControl_SelectedPageChanging;
            // 
            // xtraTabPageVehicles
            // 
            xtraTabPageVehicles.Name = "xtraTabPageVehicles";
            resources.ApplyResources(xtraTabPageVehicles, "xtraTabPageVehicles");
            // 
            // xtraTabPageBuildings
            // 
            xtraTabPageBuildings.Name = "xtraTabPageBuildings";
            resources.ApplyResources(xtraTabPageBuildings, "xtraTabPageBuildings");
            // 
            // xtraTabPageSensors
            // 
            xtraTabPageSensors.Name = "xtraTabPageSensors";
            resources.ApplyResources(xtraTabPageSensors, "xtraTabPageSensors");
            // 
            // xtraTabPageSquads
            // 
            xtraTabPageSquads.Name = "xtraTabPageSquads";
            resources.ApplyResources(xtraTabPageSquads, "xtraTabPageSquads");
            // 
            // xtraTabPageGroups
            // 
            xtraTabPageGroups.Name = "xtraTabPageGroups";
            resources.ApplyResources(xtraTabPageGroups, "xtraTabPageGroups");
            // 
            // xtraTabPageResponsibles
            // 
            xtraTabPageResponsibles.Name = "xtraTabPageResponsibles";
            resources.ApplyResources(xtraTabPageResponsibles, "xtraTabPageResponsibles");
            // 
            // xtraTabPageUsers
            // 
            xtraTabPageUsers.Name = "xtraTabPageUsers";
            resources.ApplyResources(xtraTabPageUsers, "xtraTabPageUsers");
            // 
            // xtraTabPageModems
            // 
            xtraTabPageModems.Name = "xtraTabPageModems";
            resources.ApplyResources(xtraTabPageModems, "xtraTabPageModems");
            // 
            // xtraTabPageModbusNets
            // 
            xtraTabPageModbusNets.Name = "xtraTabPageModbusNets";
            resources.ApplyResources(xtraTabPageModbusNets, "xtraTabPageModbusNets");
            // 
            // xtraTabPageDesktops
            // 
            xtraTabPageDesktops.Name = "xtraTabPageDesktops";
            xtraTabPageDesktops.PageVisible = false;
            resources.ApplyResources(xtraTabPageDesktops, "xtraTabPageDesktops");
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, layoutControlItem3, emptySpaceItem1 });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(712, 439);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = xtraTabControl;
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(712, 413);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextToControlDistance = 0;
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = simpleButtonOk;
            resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.Location = new System.Drawing.Point(548, 413);
            layoutControlItem2.MaxSize = new System.Drawing.Size(82, 26);
            layoutControlItem2.MinSize = new System.Drawing.Size(82, 26);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(82, 26);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextToControlDistance = 0;
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = simpleButtonCancel;
            resources.ApplyResources(layoutControlItem3, "layoutControlItem3");
            layoutControlItem3.Location = new System.Drawing.Point(630, 413);
            layoutControlItem3.MaxSize = new System.Drawing.Size(82, 26);
            layoutControlItem3.MinSize = new System.Drawing.Size(82, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(82, 26);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextToControlDistance = 0;
            layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem1, "emptySpaceItem1");
            emptySpaceItem1.Location = new System.Drawing.Point(0, 413);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(548, 26);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DataEditorForm
            // 
            AcceptButton = simpleButtonOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = simpleButtonCancel;
            Controls.Add(layoutControl);
            Name = "DataEditorForm";
            ShowInTaskbar = false;
            Load += DataEditorForm_Load;
            FormClosing += DataEditorForm_FormClosing;
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)xtraTabControl).EndInit();
            xtraTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageVehicles;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSensors;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageBuildings;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSquads;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageGroups;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageResponsibles;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageUsers;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageModems;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageDesktops;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageModbusNets;
    }
}
