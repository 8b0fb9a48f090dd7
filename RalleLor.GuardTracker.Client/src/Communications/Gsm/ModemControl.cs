/*
 * Shows one modem as a small tile: a LED image chosen from the modem's state machine and network
 * registration, a caption built from port and name, a signal-level bar, and a delete-SMS checkbox
 * visible only in debug mode. The state is fetched once through the connection manager at
 * construction and afterwards replaced by OnModemStateChanged, and each of these ends in
 * UpdateControls. Tooltips come from the application-wide default DevExpress tooltip controller,
 * which the control subscribes to in the constructor and leaves in Dispose. Clicks on child
 * controls are raised as this control's own MouseDown. Checkbox edits are sent to the server and
 * cancelled locally, so the box changes only when new state arrives.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RalleLor.GuardTracker.Client.Communications.Gsm
{
  internal class ModemControl : XtraUserControl
  {
    private readonly IModem modem;
    private readonly List<Control> toolTipControls;
    /// <summary>
    /// Latest server state, possibly null; then the LED is gray, the signal bar is 0 and delete-SMS
    /// shows as checked.
    /// </summary>
    private ModemStateInfo modemState;
    private bool selected;
    private bool debugModeEnabled;

    /// <summary>
    /// Builds only the child controls; the modem, state and tooltip list stay unset, and no
    /// handlers are attached.
    /// </summary>
    public ModemControl() => InitializeComponent();

    public ModemControl(IModem modem)
      : this()
    {
      this.modem = modem;
      // Fetched synchronously before UpdateControls at the end of the constructor, which reads it.
      modemState = GetModemStateInfo();
      label.Text = GetModemInfoText();

      // Child controls whose tooltips this tile supplies; the shared controller asks about every
      // control, so this list filters the requests.
      toolTipControls = new List<Control>
      {
        pictureBox,
        label,
        progressBar,
        checkBoxDeleteSms
      };

      // The default controller lives for the whole application, so Dispose must remove this
      // handler, or the controller keeps referencing a disposed control.
      ToolTipController.DefaultController.GetActiveObjectInfo += DefaultController_GetActiveObjectInfo;

      // Forwarding lets a click anywhere on the tile raise this control's MouseDown, which a
      // container can use to select it.
      pictureBox.MouseDown += OnControlMouseDown;
      label.MouseDown += OnControlMouseDown;
      progressBar.MouseDown += OnControlMouseDown;
      panel.MouseDown += OnControlMouseDown;
      checkBoxDeleteSms.MouseDown += OnControlMouseDown;

      checkBoxDeleteSms.EditValueChanging += OnCheckBoxDeleteSmsEditValueChanging;

      UpdateControls();
    }


    internal IModem Modem => modem;

    internal bool Selected
    {
      get => selected;
      set
      {
        // An unchanged value skips the repaint.
        if (value == selected)
          return;

        selected = value;

        // Repaints so OnPaint adds or removes the focus rectangle.
        Refresh();
      }
    }
    internal bool DebugModeEnabled
    {
      get => debugModeEnabled;
      set
      {
        if (debugModeEnabled == value)
          return;

        debugModeEnabled = value;
        // Re-runs the updates so the checkbox visibility follows the new mode.
        UpdateControls();

        Refresh();
      }
    }
    internal string ModemCaption => label.Text;


    /// <summary>
    /// Replaces the cached state and refreshes LED, bar and checkbox; the caption is not rebuilt,
    /// because it depends only on the modem's settings.
    /// </summary>
    public void OnModemStateChanged(ModemStateInfo modemState)
    {
      this.modemState = modemState;
      UpdateControls();
    }


    private ModemStateInfo GetModemStateInfo() =>
      GTClient.Instance.ConnectionManager
        .InvokeCall(x => x.ModemPoolService.GetModemState(Modem.Id));

    private string GetModemInfoText()
    {
      // With voice mode disabled the caption uses the modem name, otherwise the voice mode text;
      // it is joined after the port name with ": ".
      string modemName = (Modem.VoiceMode == ModemVoiceMode.Disable) ? Modem.Name : GetVoiceModeText();
      return StringUtils.ConcatStrings(": ", Modem.PortName, modemName);
    }


    private void OnControlMouseDown(object sender, MouseEventArgs e) => OnMouseDown(e);
    /// <summary>
    /// Sends the requested value to the modem pool service, then cancels the edit; the checkbox
    /// keeps its old value until a state update sets it.
    /// </summary>
    private void OnCheckBoxDeleteSmsEditValueChanging(object sender, ChangingEventArgs e)
    {
      GTClient.Instance.ConnectionManager
        .InvokeCall(x => x.ModemPoolService.SetModemDeleteSmsEnabled(Modem.Id, (bool)e.NewValue));

      e.Cancel = true;
    }


    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

      // The focus rectangle is drawn only when the tile is selected and debug mode is on.
      if (Selected && DebugModeEnabled)
        ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        ToolTipController.DefaultController.GetActiveObjectInfo -= DefaultController_GetActiveObjectInfo;

        if (components != null)
          components.Dispose();
      }

      base.Dispose(disposing);
    }


    private void UpdateControls()
    {
      UpdateCheckBoxDeleteSms();
      UpdateLed();
      UpdateSignalLevel();
    }
    private void UpdateCheckBoxDeleteSms()
    {
      // Detached so this assignment is not sent to the server; the handler would also cancel it.
      // The finally block reattaches it even if the assignment throws.
      checkBoxDeleteSms.EditValueChanging -= OnCheckBoxDeleteSmsEditValueChanging;
      try
      {
        // A null state or a null flag shows as checked.
        checkBoxDeleteSms.Checked = modemState?.DeleteSmsEnabled ?? true;
      }
      finally { checkBoxDeleteSms.EditValueChanging += OnCheckBoxDeleteSmsEditValueChanging; }

      checkBoxDeleteSms.Visible = DebugModeEnabled;
    }

    private void UpdateLed()
    {
      Image image;
      // Null state gives gray; a Running state machine shows network registration; any other state
      // machine state picks its own colour.
      if (modemState == null)
        image = CommonImages.LedGray;
      else
        image = (modemState.FsmState == ModemFsmState.Running) ? GetLedImageFromNetState(modemState.NetState) : GetLedImageFromModemFsmState(modemState.FsmState);

      pictureBox.Image = image;
      pictureBox.Refresh();
    }
    private static Image GetLedImageFromNetState(NetState? netState)
    {
      Image image;
      // An unknown registration while running shows yellow.
      if (netState == null)
        image = CommonImages.LedYellow;
      else
        switch (netState.Value)
        {
          case NetState.NotRegistered_NoSearch:
            image = CommonImages.LedRed;
            break;
          case NetState.NotRegistered_Denied:
            image = CommonImages.LedRed;
            break;
          case NetState.NotRegistered_Searching:
            image = CommonImages.LedYellow;
            break;
          case NetState.RegisteredHomeNetwork:
            image = CommonImages.LedGreen;
            break;
          case NetState.RegisteredRoaming:
            image = CommonImages.LedGreen;
            break;
          case NetState.NotRegistered_Unknown:
            image = CommonImages.LedYellow;
            break;
          default:
            throw GuardEx.GetDefaultSwitchEnum(netState.Value);
        }
      return image;
    }
    /// <summary>
    /// UpdateLed sends Running to the network mapping, so the Running case here is reached only by
    /// a direct call.
    /// </summary>
    private static Image GetLedImageFromModemFsmState(ModemFsmState fsmState)
    {
      switch (fsmState)
      {
        case ModemFsmState.Stopped:
          return CommonImages.LedRed;
        case ModemFsmState.Starting:
          return CommonImages.LedYellow;
        case ModemFsmState.Running:
          return CommonImages.LedGreen;
        case ModemFsmState.Restarting:
          return CommonImages.LedBlue;
        default:
          throw GuardEx.GetDefaultSwitchEnum(fsmState);
      }
    }
    private void UpdateSignalLevel()
    {
      // MeaningfulValue drives the bar, whose designer maximum is 31; for example, 16 fills about
      // half, and an unknown level gives 0.
      byte barValue = ((modemState?.SignalLevel == null) ? (byte)0 : modemState.SignalLevel.Value.MeaningfulValue);

      progressBar.EditValue = barValue;
      progressBar.Refresh();
    }


    private void DefaultController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
    {
      // Requests for controls outside this tile are left for other handlers.
      if (!toolTipControls.Contains(e.SelectedControl))
        return;

      e.Info = GetToolTipControlInfo(e.SelectedControl);
    }
    private ToolTipControlInfo GetToolTipControlInfo(Control control) => new ToolTipControlInfo()
    {
      ToolTipType = ToolTipType.SuperTip,
      SuperTip = GetSuperTip(control),
      Object = control.ToString()
    };
    /// <summary>
    /// The checkbox gets its description; every other listed control gets the modem details.
    /// </summary>
    private SuperToolTip GetSuperTip(Control control) => (control == checkBoxDeleteSms) ? GetDeleteSmsSuperTip() : GetModemInfoSuperTip();

    private SuperToolTip GetModemInfoSuperTip()
    {
      // Built on each tooltip request, so the rows show the current state: port and name, a
      // separator, state-machine, network and signal rows, another separator, then the mode rows.
      SuperToolTip superToolTip = new SuperToolTip
      {
        AllowHtmlText = DefaultBoolean.True
      };

      ToolTipHelper.AddToolTipItem(superToolTip, GTLocalizer.GetString(GTStringId.Caption_TooltipPortNameHeader), GetPortNameText());
      ToolTipHelper.AddToolTipItem(superToolTip, GTLocalizer.GetString(GTStringId.Caption_TooltipModemNameHeader), GetModemNameText());
      ToolTipHelper.AddSeparator(superToolTip);
      ToolTipHelper.AddToolTipItem(superToolTip, GTLocalizer.GetString(GTStringId.Caption_TooltipModemFsmStateHeader), GetFsmStateText());
      ToolTipHelper.AddToolTipItem(superToolTip, GTLocalizer.GetString(GTStringId.Caption_TooltipNetStateHeader), GetNetStateText());
      ToolTipHelper.AddToolTipItem(superToolTip, GTLocalizer.GetString(GTStringId.Caption_TooltipSignalLevelHeader), GetSignalLevelText());
      ToolTipHelper.AddSeparator(superToolTip);
      ToolTipHelper.AddToolTipItem(superToolTip, GTLocalizer.GetString(GTStringId.Caption_TooltipVoiceModeHeader), GetVoiceModeText());
      ToolTipHelper.AddToolTipItem(superToolTip, GTLocalizer.GetString(GTStringId.Caption_TooltipSmsModeHeader), GetSmsModeText());
      ToolTipHelper.AddToolTipItem(superToolTip, GTLocalizer.GetString(GTStringId.Caption_TooltipCsdModeHeader), GetCsdModeText());
      ToolTipHelper.AddToolTipItem(superToolTip, GTLocalizer.GetString(GTStringId.Caption_TooltipUnitBindingsModeHeader), GetUnitBindingsModeText());

      return superToolTip;
    }

    private static SuperToolTip GetDeleteSmsSuperTip()
    {
      var superToolTip = new SuperToolTip
      {
        AllowHtmlText = DefaultBoolean.True
      };

      superToolTip.Items.Add(GetToolTipItem(GTLocalizer.GetString(GTStringId.Caption_TooltipModemDeleteSms)));

      return superToolTip;
    }
    private static ToolTipItem GetToolTipItem(string text) => new ToolTipItem() { Text = text };


    private string GetPortNameText() => String.IsNullOrEmpty(Modem.PortName) ? GTLocalizer.GetString(GTStringId.ValueNotSpecified) : Modem.PortName;
    private string GetModemNameText() => String.IsNullOrEmpty(Modem.Name) ? GTLocalizer.GetString(GTStringId.ValueNotSpecified) : Modem.Name;
    private string GetFsmStateText() => modemState?.FsmState.ConvertToString() ?? GTLocalizer.GetString(GTStringId.ValueUnknown);
    private string GetNetStateText() => modemState?.NetState?.ConvertToString() ?? GTLocalizer.GetString(GTStringId.ValueUnknown);
    private string GetSignalLevelText()
    {
      if ((modemState == null) || (modemState.SignalLevel == null))
        return GTLocalizer.GetString(GTStringId.ValueUnknown);

      // NotDetectable has its own caption and never reaches the dBm formula.
      if (modemState.SignalLevel == SignalLevel.NotDetectable)
        return GTLocalizer.GetString(GTStringId.Caption_SignalLevel_NotDetectable);

      // dBm = -113 + 2 × value; for example, 16 gives -81 and 31 gives -51, followed by the
      // localized unit text.
      int offset = -113;
      int dBm = offset + (modemState.SignalLevel.Value.MeaningfulValue * 2);
      return dBm + GTLocalizer.GetString(GTStringId.Caption_Units_dBm);
    }
    private string GetVoiceModeText() => Modem.VoiceMode.ConvertToString();
    private string GetSmsModeText()
    {
      string incomingSmsEnabledText = GTLocalizer.GetString(GTStringId.Caption_SmsModeIncoming);
      // Incoming SMS is always listed; outgoing is added only when enabled, joined with "/".
      string outgoingSmsEnabledText = Modem.OutgoingSmsEnabled ? GTLocalizer.GetString(GTStringId.Caption_SmsModeOutgoing) : String.Empty;
      return StringUtils.ConcatStrings("/", incomingSmsEnabledText, outgoingSmsEnabledText);
    }
    private string GetCsdModeText()
    {
      // With both directions off a single "disabled" text is shown; otherwise the enabled
      // directions are joined with "/".
      if ((!Modem.IncomingCsdCallsEnabled) && (!Modem.OutgoingCsdCallsEnabled))
        return GTLocalizer.GetString(GTStringId.Caption_CsdModeDisabled);

      string incomingCsdEnabledText = Modem.IncomingCsdCallsEnabled ? GTLocalizer.GetString(GTStringId.Caption_CsdModeIncoming) : String.Empty;
      string outgoingCsdEnabledText = Modem.OutgoingCsdCallsEnabled ? GTLocalizer.GetString(GTStringId.Caption_CsdModeOutgoing) : String.Empty;
      return StringUtils.ConcatStrings("/", incomingCsdEnabledText, outgoingCsdEnabledText);
    }
    private string GetUnitBindingsModeText() =>
      GTLocalizer.GetString(Modem.UnitBindingsEnabled ? GTStringId.Caption_UnitBindingsModeEnabled : GTStringId.Caption_UnitBindingsModeDisabled);


    #region Component Designer generated code

    /// <summary>
    /// Stays null unless designer components are added; Dispose checks it before disposing.
    /// </summary>
    private IContainer components = null;

    private PictureEdit pictureBox;
    private LabelControl label;
    private CheckEdit checkBoxDeleteSms;
    private PanelControl panel;
    private DevExpress.XtraEditors.ProgressBarControl progressBar;
    private PanelControl panelContainer;

    /// <summary>
    /// Layout: the LED docks left in the container; the panel fills the rest, with the caption
    /// filling it, the checkbox on the right and the signal bar (maximum 31) along the bottom.
    /// </summary>
    private void InitializeComponent()
    {
      this.pictureBox = new DevExpress.XtraEditors.PictureEdit();
      this.label = new DevExpress.XtraEditors.LabelControl();
      this.checkBoxDeleteSms = new DevExpress.XtraEditors.CheckEdit();
      this.panel = new DevExpress.XtraEditors.PanelControl();
      this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
      this.panelContainer = new DevExpress.XtraEditors.PanelControl();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkBoxDeleteSms.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
      this.panel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelContainer)).BeginInit();
      this.panelContainer.SuspendLayout();
      this.SuspendLayout();
      // 
      // pictureBox
      // 
      this.pictureBox.Dock = System.Windows.Forms.DockStyle.Left;
      this.pictureBox.Location = new System.Drawing.Point(2, 2);
      this.pictureBox.Name = "pictureBox";
      this.pictureBox.Properties.AllowFocused = false;
      this.pictureBox.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox.Properties.Appearance.Options.UseBackColor = true;
      this.pictureBox.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.pictureBox.Properties.ShowMenu = false;
      this.pictureBox.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
      this.pictureBox.Size = new System.Drawing.Size(30, 32);
      this.pictureBox.TabIndex = 2;
      // 
      // label
      // 
      this.label.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.label.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.label.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label.Location = new System.Drawing.Point(0, 0);
      this.label.Name = "label";
      this.label.Size = new System.Drawing.Size(93, 20);
      this.label.TabIndex = 6;
      this.label.Text = "Line";
      // 
      // checkBoxDeleteSms
      // 
      this.checkBoxDeleteSms.Dock = System.Windows.Forms.DockStyle.Right;
      this.checkBoxDeleteSms.Location = new System.Drawing.Point(93, 0);
      this.checkBoxDeleteSms.Name = "checkBoxDeleteSms";
      this.checkBoxDeleteSms.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.checkBoxDeleteSms.Properties.Appearance.Options.UseBackColor = true;
      this.checkBoxDeleteSms.Properties.AutoWidth = true;
      this.checkBoxDeleteSms.Properties.Caption = "";
      this.checkBoxDeleteSms.Size = new System.Drawing.Size(19, 19);
      this.checkBoxDeleteSms.TabIndex = 0;
      // 
      // panel
      // 
      this.panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panel.Controls.Add(this.label);
      this.panel.Controls.Add(this.checkBoxDeleteSms);
      this.panel.Controls.Add(this.progressBar);
      this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel.Location = new System.Drawing.Point(32, 2);
      this.panel.Name = "panel";
      this.panel.Size = new System.Drawing.Size(112, 32);
      this.panel.TabIndex = 7;
      // 
      // progressBar
      // 
      this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.progressBar.EditValue = 16;
      this.progressBar.Location = new System.Drawing.Point(0, 20);
      this.progressBar.Name = "progressBar";
      this.progressBar.Properties.Maximum = 31;
      this.progressBar.Size = new System.Drawing.Size(112, 12);
      this.progressBar.TabIndex = 5;
      // 
      // panelContainer
      // 
      this.panelContainer.Controls.Add(this.panel);
      this.panelContainer.Controls.Add(this.pictureBox);
      this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelContainer.Location = new System.Drawing.Point(2, 2);
      this.panelContainer.Name = "panelContainer";
      this.panelContainer.Size = new System.Drawing.Size(146, 36);
      this.panelContainer.TabIndex = 8;
      // 
      // ModemControl
      // 
      this.Appearance.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.Appearance.Options.UseFont = true;
      this.Controls.Add(this.panelContainer);
      this.Name = "ModemControl";
      this.Padding = new System.Windows.Forms.Padding(2);
      this.Size = new System.Drawing.Size(150, 40);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkBoxDeleteSms.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
      this.panel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelContainer)).EndInit();
      this.panelContainer.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
