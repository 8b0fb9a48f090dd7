/*
 * Shows one ModemControl per modem known to the object manager, laid out in wrapping rows, with an
 * optional debug pane beside them that streams the log of one selected modem. Init rebuilds the
 * controls from the current modem list, and UpdateControls then syncs the debug pane, the
 * selection highlight and the layout. The DebugModeEnabled and SelectedModemControl setters run
 * their update methods only when the value actually changes. Modem state changes and debug log
 * lines arrive through ModemPoolCallback events, which are subscribed in the constructor and
 * unsubscribed in Dispose.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Client.Communications.Gsm;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using NLog;
using RalleLor.GuardTracker.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.Communications
{
    internal partial class CommunicationsControl : XtraUserControl
    {
        /// <summary>
        /// Gap in pixels used by UpdateLayout between modem controls and from the panel's top and
        /// left edges.
        /// </summary>
        private const int interval = 3;

        /// <summary>
        /// Holds the controls in the order they were added, and this order is the layout order. It
        /// must stay in step with panelModems.Controls, which is why add and delete always change
        /// both.
        /// </summary>
        private readonly List<ModemControl> modemControls = new List<ModemControl>();
        private ModemControl selectedModemControl;
        private bool debugModeEnabled;

        public CommunicationsControl()
        {
            InitializeComponent();
            // In the designer, no client instance is used, so toolbar setup and event
            // subscriptions are skipped; Dispose skips the unsubscribe under the same check.
            if (DesignerUtils.IsDesignMode)
                return;

            InitToolBar();
            UpdateControls();

            GTClient.Instance.ModemPoolCallback.ModemStateChanged += OnModemStateChanged;
            GTClient.Instance.ModemPoolCallback.DebugLog += OnDebugLog;
        }

        internal bool DebugModeEnabled
        {
            get => debugModeEnabled;
            set
            {
                // Skipping equal values avoids a needless refresh of the pane and of every modem
                // control.
                if (debugModeEnabled == value)
                    return;
                debugModeEnabled = value;
                UpdateOnDebugModeEnabled();
            }
        }

        private ModemControl SelectedModemControl
        {
            get => selectedModemControl;
            set
            {
                // Assigning a new control clears the memo and header through
                // UpdateOnSelectedModemControl, so log text from one modem never shows under
                // another modem's caption.
                if (selectedModemControl == value)
                    return;
                selectedModemControl = value;
                UpdateOnSelectedModemControl();
            }
        }

        private void InitToolBar()
        {
            toolStripButtonPause.Image = ModemPoolToolBarImages.Pause;
            toolStripButtonComments.Image = ModemPoolToolBarImages.Comments;
            toolStripButtonReset.Image = ModemPoolToolBarImages.Reset;
        }

        private void panelLines_Resize(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        private void toolStripButtonReset_Click(object sender, EventArgs e)
        {
            if (SelectedModemControl == null)
                return;

            ObjectId modemId = SelectedModemControl.Modem.Id;
            // The Id is copied into a local first, so the server call does not read
            // SelectedModemControl again when it runs.
            GTClient.Instance.ConnectionManager.InvokeCall(server => server.ModemPoolService.ResetModem(modemId));
        }

        private void OnModemControlMouseDown(object sender, MouseEventArgs e)
        {
            // Selection by left click works only in debug mode; otherwise clicks leave the
            // selection unchanged.
            if (DebugModeEnabled && e.Button == MouseButtons.Left)
                SelectedModemControl = (ModemControl)sender;
        }

        private void OnModemStateChanged(object sender, ModemStateEventArgs e)
        {
            // Events whose modem Id matches no control here, for example after the modem list
            // changed, are ignored.
            ModemControl modemControl = modemControls.FirstOrDefault(item => item.Modem.Id == e.ModemId);
            if (modemControl != null)
                modemControl.OnModemStateChanged(e.ModemState);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (!DesignerUtils.IsDesignMode)
                    {
                        GTClient.Instance.ModemPoolCallback.ModemStateChanged -= OnModemStateChanged;
                        GTClient.Instance.ModemPoolCallback.DebugLog -= OnDebugLog;
                    }
                    components?.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void OnDebugLog(object sender, ModemDebugLogEventArgs args)
        {
            if (SelectedModemControl == null)
                return;

            // A line is shown only when the log is not paused and it belongs to the selected
            // modem. Comment lines are dropped too while the Comments button is unchecked.
            if (!toolStripButtonPause.Checked && args.ModemId == SelectedModemControl.Modem.Id)
            {
                if (!toolStripButtonComments.Checked && args.IsComments)
                    return;

                AppendDebugLog(args.Text);
            }
        }

        private void AppendDebugLog(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Bare newlines are dropped and each carriage return becomes CRLF; for example
            // "a\r\nb\n" becomes "a\r\nb".
            text = text.Replace("\n", "");
            text = text.Replace("\r", "\r\n");

            // Remove old text
            int maxLength = memoEditDebug.Properties.MaxLength;
            int currentTextLength = memoEditDebug.Text.Length;
            // When the new text would push the memo past MaxLength (30000 in the designer), the
            // older half of the current text is discarded. For example, 29000 chars plus 2000 new
            // is 31000, so only the last 14500 chars are kept before appending.
            if (text.Length + currentTextLength > maxLength)
                memoEditDebug.Text = memoEditDebug.Text.Substring(currentTextLength / 2);

            // Appending text to the end of memo editor is more fast
            // than appending text to the memo text property
            TextBox editor = GetInnerTextBox(memoEditDebug);
            editor.AppendText(text);
        }

        private TextBox GetInnerTextBox(MemoEdit editor)
        {
            foreach (Control control in editor.Controls)
            {
                if (control is TextBox)
                    return (TextBox) control;
            }
            return null;
        }

        private void UpdateControls()
        {
            // Debug mode is handled first because it may pick the first modem as the selection,
            // and the selection highlight and layout then work from that state.
            UpdateOnDebugModeEnabled();
            UpdateOnSelectedModemControl();
            UpdateLayout();
        }

        private void UpdateOnDebugModeEnabled()
        {
            if (DebugModeEnabled)
            {
                // Entering debug mode with nothing selected and at least one modem selects the
                // first modem, so the debug pane is never empty while modems exist.
                if (SelectedModemControl == null && modemControls.Count > 0)
                    SelectedModemControl = modemControls[0];
            }
            splitContainerControl.PanelVisibility = DebugModeEnabled ? SplitPanelVisibility.Both : SplitPanelVisibility.Panel1;
            foreach (ModemControl modemControl in modemControls)
            {
                modemControl.DebugModeEnabled = DebugModeEnabled;
            }
        }

        private void UpdateOnSelectedModemControl()
        {
            foreach (ModemControl modemControl in modemControls)
            {
                modemControl.Selected = false;
            }
            if (SelectedModemControl != null)
                SelectedModemControl.Selected = true;
            labelDebugHeader.Text = SelectedModemControl?.ModemCaption ?? string.Empty;
            memoEditDebug.Text = string.Empty;
        }

        private void UpdateLayout()
        {
            if (modemControls.Count == 0)
                return;

            panelModems.SuspendLayout();
            try
            {
                Point loc = new Point(interval, interval);
                modemControls[0].Location = loc;
                for (int i = 1; i < modemControls.Count; i++)
                {
                    // Wraps when the previous control's right edge plus a gap, the next control
                    // and a trailing gap would not fit in the panel width. With interval 3,
                    // 100-pixel-wide controls and a 217-pixel panel: control 0 is at (3,3);
                    // control 1 gives 209, so it goes to X 106. Control 2 gives 312, so it wraps
                    // to X 3 and Y 3 + height + 3.
                    int total = loc.X + modemControls[i - 1].Width + interval + modemControls[i].Width + interval;
                    if (total > panelModems.Width) // Wrap
                    {
                        loc.X = interval;
                        loc.Y += modemControls[i - 1].Height + interval;
                    }
                    else
                        loc.X += modemControls[i - 1].Width + interval;

                    modemControls[i].Location = loc;
                }
            }
            finally
            {
                panelModems.ResumeLayout();
            }
        }

        public void Init()
        {
            // Old controls are removed first, so repeated calls never leave duplicate controls for
            // the same modem.
            DeleteModemControls();
            CreateModemControls();
            UpdateControls();
            Refresh();
        }

        private void CreateModemControls()
        {
            foreach (IModem modem in GTClient.Instance.ObjectManager.Modems)
            {
                AddModemControl(modem);
            }
        }

        private void DeleteModemControls()
        {
            // Runs backwards because DeleteModemControl removes each item from modemControls
            // during the loop.
            for (int i = modemControls.Count - 1; i >= 0; i--)
            {
                DeleteModemControl(modemControls[i]);
            }
        }

        private void AddModemControl(IModem modem)
        {
            ModemControl modemControl = new ModemControl(modem);
            modemControls.Add(modemControl);
            panelModems.Controls.Add(modemControl);
            SubscribeModemControlEvents(modemControl);
        }

        private void DeleteModemControl(ModemControl modemControl)
        {
            UnsubscribeModemControlEvents(modemControl);
            panelModems.Controls.Remove(modemControl);
            modemControls.Remove(modemControl);
            // The selection is cleared before disposing, so the pane never refers to a disposed
            // control.
            if (SelectedModemControl == modemControl)
                SelectedModemControl = null;
            modemControl.Dispose();
        }

        private void SubscribeModemControlEvents(ModemControl modemControl)
        {
            modemControl.MouseDown += OnModemControlMouseDown;
        }

        private void UnsubscribeModemControlEvents(ModemControl modemControl)
        {
            modemControl.MouseDown -= OnModemControlMouseDown;
        }
    }
}
