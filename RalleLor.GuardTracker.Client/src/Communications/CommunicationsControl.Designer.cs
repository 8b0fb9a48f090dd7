using DevExpress.XtraEditors;

namespace RalleLor.GuardTracker.Client.Communications
{
    internal partial class CommunicationsControl
    {
        private PanelControl panelDebug;
        private MemoEdit memoEditDebug;
        private PanelControl panelModems;
        private LabelControl labelDebugHeader;
        private SplitContainerControl splitContainerControl;
        private System.Windows.Forms.ToolStrip toolStripDebug;
        private System.Windows.Forms.ToolStripButton toolStripButtonPause;
        private System.Windows.Forms.ToolStripButton toolStripButtonComments;
        private System.Windows.Forms.ToolStripButton toolStripButtonReset;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommunicationsControl));
            panelDebug = new PanelControl();
            memoEditDebug = new MemoEdit();
            labelDebugHeader = new LabelControl();
            toolStripDebug = new System.Windows.Forms.ToolStrip();
            toolStripButtonPause = new System.Windows.Forms.ToolStripButton();
            toolStripButtonComments = new System.Windows.Forms.ToolStripButton();
            toolStripButtonReset = new System.Windows.Forms.ToolStripButton();
            panelModems = new PanelControl();
            splitContainerControl = new SplitContainerControl();

            ((System.ComponentModel.ISupportInitialize)(panelDebug)).BeginInit();
            panelDebug.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(memoEditDebug.Properties)).BeginInit();
            toolStripDebug.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(panelModems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitContainerControl)).BeginInit();
            splitContainerControl.SuspendLayout();
            SuspendLayout();
            // 
            // panelDebug
            // 
            panelDebug.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelDebug.Controls.Add(memoEditDebug);
            panelDebug.Controls.Add(labelDebugHeader);
            panelDebug.Controls.Add(toolStripDebug);
            panelDebug.Dock = System.Windows.Forms.DockStyle.Fill;
            panelDebug.Location = new System.Drawing.Point(0, 0);
            panelDebug.Name = "panelDebug";
            panelDebug.Size = new System.Drawing.Size(223, 495);
            panelDebug.TabIndex = 0;
            // 
            // memoEditDebug
            // 
            memoEditDebug.Dock = System.Windows.Forms.DockStyle.Fill;
            memoEditDebug.Location = new System.Drawing.Point(0, 20);
            memoEditDebug.Name = "memoEditDebug";
            memoEditDebug.Properties.MaxLength = 30000;
            memoEditDebug.Properties.ReadOnly = true;
            memoEditDebug.Size = new System.Drawing.Size(223, 450);
            memoEditDebug.TabIndex = 1;
            memoEditDebug.UseOptimizedRendering = true;
            // 
            // labelDebugHeader
            // 
            labelDebugHeader.Appearance.TextOptions.HAlignment =  DevExpress.Utils.HorzAlignment.Center;
            labelDebugHeader.AutoSizeMode =  DevExpress.XtraEditors.LabelAutoSizeMode.None;
            labelDebugHeader.Dock = System.Windows.Forms.DockStyle.Top;
            labelDebugHeader.Location = new System.Drawing.Point(0, 0);
            labelDebugHeader.Name = "labelDebugHeader";
            labelDebugHeader.Size = new System.Drawing.Size(223, 20);
            labelDebugHeader.TabIndex = 4;
            labelDebugHeader.Text = "modem info";
            // 
            // toolStripDebug
            // 
            toolStripDebug.Dock = System.Windows.Forms.DockStyle.Bottom;
            toolStripDebug.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonPause, toolStripButtonComments, toolStripButtonReset });
            toolStripDebug.Location = new System.Drawing.Point(0, 470);
            toolStripDebug.Name = "toolStripDebug";
            toolStripDebug.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            toolStripDebug.Size = new System.Drawing.Size(223, 25);
            toolStripDebug.TabIndex = 5;
            toolStripDebug.Text = "toolStripDebug";
            // 
            // toolStripButtonPause
            // 
            toolStripButtonPause.CheckOnClick = true;
            toolStripButtonPause.DisplayStyle =  System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonPause.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPause.Image")));
            toolStripButtonPause.ImageTransparentColor = System.Drawing.Color.Transparent;
            toolStripButtonPause.Name = "toolStripButtonPause";
            toolStripButtonPause.Size = new System.Drawing.Size(23, 22);
            toolStripButtonPause.Text = "Pause";
            // 
            // toolStripButtonComments
            // 
            toolStripButtonComments.Checked = true;
            toolStripButtonComments.CheckOnClick = true;
            toolStripButtonComments.CheckState = System.Windows.Forms.CheckState.Checked;
            toolStripButtonComments.DisplayStyle =  System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonComments.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonComments.Image")));
            toolStripButtonComments.ImageTransparentColor = System.Drawing.Color.Transparent;
            toolStripButtonComments.Name = "toolStripButtonComments";
            toolStripButtonComments.Size = new System.Drawing.Size(23, 22);
            toolStripButtonComments.Text = "Comments";
            // 
            // toolStripButtonReset
            // 
            toolStripButtonReset.DisplayStyle =  System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonReset.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReset.Image")));
            toolStripButtonReset.ImageTransparentColor = System.Drawing.Color.Transparent;
            toolStripButtonReset.Name = "toolStripButtonReset";
            toolStripButtonReset.Size = new System.Drawing.Size(23, 22);
            toolStripButtonReset.Text = "Reset";
            toolStripButtonReset.Click += toolStripButtonReset_Click;
            // 
            // panelModems
            // 
            panelModems.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelModems.Dock = System.Windows.Forms.DockStyle.Fill;
            panelModems.Location = new System.Drawing.Point(0, 0);
            panelModems.Name = "panelModems";
            panelModems.Size = new System.Drawing.Size(217, 495);
            panelModems.TabIndex = 0;
            panelModems.Resize += panelLines_Resize;
            // 
            // splitContainerControl
            // 
            splitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl.FixedPanel =  DevExpress.XtraEditors.SplitFixedPanel.None;
            splitContainerControl.Location = new System.Drawing.Point(0, 0);
            splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            splitContainerControl.Panel1.Controls.Add(panelModems);
            splitContainerControl.Panel1.Text = "Panel1";
            // 
            // splitContainerControl.Panel2
            // 
            splitContainerControl.Panel2.Controls.Add(panelDebug);
            splitContainerControl.Panel2.Text = "Panel2";
            splitContainerControl.Size = new System.Drawing.Size(445, 495);
            splitContainerControl.SplitterPosition = 217;
            splitContainerControl.TabIndex = 2;
            splitContainerControl.Text = "splitContainerControl";
            // 
            // CommunicationsControl
            // 
            Controls.Add(splitContainerControl);
            Name = "CommunicationsControl";
            Size = new System.Drawing.Size(445, 495);
            ((System.ComponentModel.ISupportInitialize)(panelDebug)).EndInit();
            panelDebug.ResumeLayout(false);
            panelDebug.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(memoEditDebug.Properties)).EndInit();
            toolStripDebug.ResumeLayout(false);
            toolStripDebug.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(panelModems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(splitContainerControl)).EndInit();
            splitContainerControl.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
