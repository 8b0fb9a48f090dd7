/*
 * A settings dialog whose tab pages each host a settings control. When the form is built, it
 * fetches the server configuration into a shared static field, then every ISettingsControl found
 * in the form's control tree restores its values. Pressing OK makes each control save, then sends
 * the shared server configuration back and writes the local configuration to file. On any close
 * that is not cancelled, including Cancel, each control is notified through Closing.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Client.Settings.Autopoll;

namespace RalleLor.GuardTracker.Client.Settings
{
    public class FormSettings : XtraForm
    {
        /// <summary>
        /// Filled by Restore before any control restores, and sent in Save only after every control
        /// has saved, so it goes out as the controls leave it.
        /// </summary>
        public static ServerConfig ServerConfig;

        private DevExpress.XtraTab.XtraTabControl tabControl;
        private SimpleButton buttonOk;
        private SimpleButton buttonCancel;
        private DevExpress.XtraTab.XtraTabPage tabPageCommon;
        private DevExpress.XtraTab.XtraTabPage tabPageSounds;
        private SoundsSettings soundsSettings;
        private CommonSettings commonSettings;
        private DevExpress.XtraTab.XtraTabPage tabPageLog;
        private LogSettings logSettings;
        private DevExpress.XtraTab.XtraTabPage tabPageExplorer;
        private ExplorerSettings explorerSettings;
        private DevExpress.XtraTab.XtraTabPage tabPageMaps;
        private MapsSettings mapsSettings;
        private DevExpress.XtraTab.XtraTabPage tabPageTcpServer;
        private ServerSettings serverSettings1;
        private DevExpress.XtraTab.XtraTabPage tabPageAutopoll;
        private AutopollSettings autopollSettings;
        private System.ComponentModel.Container components = null;

        public FormSettings()
        {
            InitializeComponent();
            GTClient.Instance.Config.SettingsFormLayout.Hook(this);
            Icon = RalleLor.GuardTracker.Client.Resources.Icons.Settings;
            
            tabControl.SelectedTabPage = tabPageCommon;

            // Must follow InitializeComponent, because the settings controls are found by walking
            // Controls, which is empty until then.
            Restore();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // A cancelled close leaves the dialog open, so controls are not told it is closing.
            if (e.Cancel) return;
            
            var controls = GetAllSettingsControls();
            foreach (var ctrl in controls) ctrl.Closing();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The button's DialogResult closes the form after this handler, so saving finishes
            // before OnClosing runs; Cancel has no handler and saves nothing.
            Save();
        }

        private void Restore()
        {
            ServerConfig = GTClient.Instance.ConnectionManager.InvokeCall(server => server.ConfigService.GetServerConfig());
            
            var controls = GetAllSettingsControls();
            foreach (var ctrl in controls) ctrl.Restore();
        }

        private void Save()
        {
            var controls = GetAllSettingsControls();
            foreach (ISettingsControl ctrl in controls) ctrl.Save();

            GTClient.Instance.ConnectionManager.InvokeCall(server => server.ConfigService.SetServerConfig(ServerConfig));
            // Runs only after the server call returns, so local settings are written after the
            // server's.
            GTClient.Instance.Config.SerializeToFile();
        }

        private ISettingsControl[] GetAllSettingsControls()
        {
            var result = new System.Collections.Generic.List<ISettingsControl>();
            FillSettingsControls(Controls, result);
            return result.ToArray();
        }

        /// <summary>
        /// Depth-first, with children added before their parent. A settings control nested inside
        /// another one is also collected.
        /// </summary>
        private void FillSettingsControls(Control.ControlCollection controls, System.Collections.Generic.List<ISettingsControl> container)
        {
            foreach (Control ctrl in controls)
            {
                FillSettingsControls(ctrl.Controls, container);
                var settingsControl = ctrl as ISettingsControl;
                if (settingsControl != null) container.Add(settingsControl);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
            tabControl = new DevExpress.XtraTab.XtraTabControl();
            tabPageCommon = new DevExpress.XtraTab.XtraTabPage();
            commonSettings = new CommonSettings();
            tabPageLog = new DevExpress.XtraTab.XtraTabPage();
            logSettings = new LogSettings();
            tabPageMaps = new DevExpress.XtraTab.XtraTabPage();
            mapsSettings = new MapsSettings();
            tabPageSounds = new DevExpress.XtraTab.XtraTabPage();
            soundsSettings = new SoundsSettings();
            tabPageExplorer = new DevExpress.XtraTab.XtraTabPage();
            explorerSettings = new ExplorerSettings();
            tabPageTcpServer = new DevExpress.XtraTab.XtraTabPage();
            serverSettings1 = new ServerSettings();
            tabPageAutopoll = new DevExpress.XtraTab.XtraTabPage();
            autopollSettings = new AutopollSettings();
            buttonCancel = new SimpleButton();
            buttonOk = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            tabPageCommon.SuspendLayout();
            tabPageLog.SuspendLayout();
            tabPageMaps.SuspendLayout();
            tabPageSounds.SuspendLayout();
            tabPageExplorer.SuspendLayout();
            tabPageTcpServer.SuspendLayout();
            tabPageAutopoll.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(tabControl, "tabControl");
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = tabPageCommon;
            tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
                tabPageCommon,
                tabPageLog,
                tabPageMaps,
                tabPageSounds,
                tabPageExplorer,
                tabPageTcpServer,
                tabPageAutopoll});
            // 
            // tabPageCommon
            // 
            tabPageCommon.Controls.Add(commonSettings);
            tabPageCommon.Name = "tabPageCommon";
            resources.ApplyResources(tabPageCommon, "tabPageCommon");
            // 
            // commonSettings
            // 
            resources.ApplyResources(commonSettings, "commonSettings");
            commonSettings.Name = "commonSettings";
            // 
            // tabPageLog
            // 
            tabPageLog.Controls.Add(logSettings);
            tabPageLog.Name = "tabPageLog";
            resources.ApplyResources(tabPageLog, "tabPageLog");
            // 
            // logSettings
            // 
            resources.ApplyResources(logSettings, "logSettings");
            logSettings.Name = "logSettings";
            // 
            // tabPageMaps
            // 
            tabPageMaps.Controls.Add(mapsSettings);
            tabPageMaps.Name = "tabPageMaps";
            resources.ApplyResources(tabPageMaps, "tabPageMaps");
            // 
            // mapsSettings
            // 
            resources.ApplyResources(mapsSettings, "mapsSettings");
            mapsSettings.Name = "mapsSettings";
            // 
            // tabPageSounds
            // 
            tabPageSounds.Controls.Add(soundsSettings);
            tabPageSounds.Name = "tabPageSounds";
            resources.ApplyResources(tabPageSounds, "tabPageSounds");
            // 
            // soundsSettings
            // 
            resources.ApplyResources(soundsSettings, "soundsSettings");
            soundsSettings.Name = "soundsSettings";
            // 
            // tabPageExplorer
            // 
            tabPageExplorer.Controls.Add(explorerSettings);
            tabPageExplorer.Name = "tabPageExplorer";
            resources.ApplyResources(tabPageExplorer, "tabPageExplorer");
            // 
            // explorerSettings
            // 
            resources.ApplyResources(explorerSettings, "explorerSettings");
            explorerSettings.Name = "explorerSettings";
            // 
            // tabPageTcpServer
            // 
            tabPageTcpServer.Controls.Add(serverSettings1);
            tabPageTcpServer.Name = "tabPageTcpServer";
            resources.ApplyResources(tabPageTcpServer, "tabPageTcpServer");
            // 
            // serverSettings1
            // 
            resources.ApplyResources(serverSettings1, "serverSettings1");
            serverSettings1.Name = "serverSettings1";
            // 
            // tabPageAutopoll
            // 
            tabPageAutopoll.Controls.Add(autopollSettings);
            tabPageAutopoll.Name = "tabPageAutopoll";
            resources.ApplyResources(tabPageAutopoll, "tabPageAutopoll");
            // 
            // autopollSettings
            // 
            resources.ApplyResources(autopollSettings, "autopollSettings");
            autopollSettings.Name = "autopollSettings";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            // 
            // buttonOk
            // 
            resources.ApplyResources(buttonOk, "buttonOk");
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Name = "buttonOk";
            buttonOk.Click += new EventHandler(buttonOk_Click);
            // 
            // FormSettings
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            Controls.Add(tabControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormSettings";
            ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            tabPageCommon.ResumeLayout(false);
            tabPageLog.ResumeLayout(false);
            tabPageMaps.ResumeLayout(false);
            tabPageSounds.ResumeLayout(false);
            tabPageExplorer.ResumeLayout(false);
            tabPageTcpServer.ResumeLayout(false);
            tabPageAutopoll.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
