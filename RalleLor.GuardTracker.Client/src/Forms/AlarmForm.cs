/*
 * Shows a modal alarm dialog for one unit, plays a looping alarm sound while alarm dialogs are
 * open, and sends an accept call to the server once the operator presses Accept. ShowForm is the
 * entry point. It starts the sound, shows the dialog, and stops the sound in a finally block. The
 * static locker and player are shared by all calls, so a dialog opened while another holds the
 * lock starts no new sound. The dialog refuses to close until Accept is pressed.
 */
using System;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;


namespace RalleLor.GuardTracker.Client.Forms
{
	internal class AlarmForm : XtraForm
	{
		#region Fields (3)

		/// <summary>
		/// Shared by every alarm dialog. It decides whether a new dialog starts the sound and
		/// whether closing one stops it.
		/// </summary>
		private static readonly Locker locker = new Locker();
		/// <summary>
		/// Holds the looping sound, or null while none plays. TryStartPlay creates it, and
		/// TryStopPlay stops and disposes it.
		/// </summary>
		private static SoundPlayer player;

		/// <summary>
		/// Set only by the Accept click. AlarmForm_Closing reads it to allow the dialog to close.
		/// </summary>
		private bool alarmAccepted;

		#endregion Fields

		private System.Windows.Forms.PictureBox pictureBox;
		private DevExpress.XtraEditors.SimpleButton buttonAccept;
		private DevExpress.XtraEditors.LabelControl labelAlarmDescription;
		private DevExpress.XtraEditors.LabelControl labelUnit;
		private System.ComponentModel.Container components = null;

		#region Constructors (1)

		public AlarmForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The unit caption becomes the window title and is also inserted into a localized template
		/// shown in red. The alarm message fills the description label.
		/// </summary>
		private AlarmForm(Form owner, IUnit unit, string alarmDetails) : this()
		{
			Owner = owner;

            Icon = Icons.Alarm;
            pictureBox.Image = CommonImages.Lamp;

			var unitCaption = unit.GetCaption();
			Text = unitCaption;

			labelUnit.ForeColor = System.Drawing.Color.FromArgb(200, 0, 0);
			labelUnit.Text = string.Format(GTLocalizer.GetString(GTStringId.ALARM_UnitCaption), unitCaption);
			labelAlarmDescription.Text = alarmDetails;
		}

		#endregion Constructors

		#region Methods (7)

		/// <summary>
		/// In silent mode this returns at once, with no sound and no dialog. Only an OK result
		/// leads to the accept call. Any other result returns early, but the finally still stops
		/// the sound.
		/// </summary>
		public static void ShowForm(Form owner, IAlarm alarm)
		{
			if (GTClient.Instance.Config.SilentMode)
				return;

            var unit = alarm.Unit;
            var alarmDetails = alarm.Message;

			TryStartPlay();

			try
			{
                using (var form = new AlarmForm(owner, unit, alarmDetails))
                {
                    if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
                }

                // Это асинхронный метод, он выполнится последовательно в параллельном потоке, 
                // и не будет ждать завершения вызова
                GTClient.Instance.ConnectionManager.InvokeCall((server, ct) => server.UnitAlarmService.AcceptAlarmAsync(GTClient.Instance.LoggedOnUser.Id, unit.Id, alarm.Id, ct));
            }
            finally
			{
				TryStopPlay();
			}
        }

		/// <summary>
		/// Lock runs in finally, so it happens even on the early return. Every call therefore takes
		/// one Lock, matching the single Unlock in TryStopPlay. If sound is disabled, or the file
		/// fails to load or play, the error is swallowed, and player may stay null or hold the
		/// failed instance.
		/// </summary>
		private static void TryStartPlay()
		{
			try
			{
				if (locker.IsLocked)
					return;
			}
			finally
			{
				locker.Lock();
			}

			if (!GTClient.Instance.Config.Settings.Sound.InputsAlarm.Enabled)
				return;

			try
			{
				player = new SoundPlayer(GTClient.Instance.Config.Settings.Sound.InputsAlarm.Path);
				player.PlayLooping();
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// The sound is released only if the locker no longer reports locked after this Unlock;
		/// otherwise it keeps playing. The null check covers the cases where no player was ever
		/// created.
		/// </summary>
		private static void TryStopPlay()
		{
			locker.Unlock();
			if (locker.IsLocked)
				return;

			if (player != null)
			{
				player.Stop();
				player.Dispose();
				player = null;
			}
		}

		/// <summary>
		/// The close box and Alt+F4 are refused until Accept has been pressed. Mono closes a modal
		/// form as soon as the Accept button sets its DialogResult, before the button's Click
		/// handler runs, so that result counts as accepted too.
		/// </summary>
		private void AlarmForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = !alarmAccepted && DialogResult != System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Recording acceptance lets AlarmForm_Closing allow the close that the button's OK
		/// DialogResult triggers.
		/// </summary>
		private void buttonAccept_Click(object sender, EventArgs e)
		{
			alarmAccepted = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Accept button's DialogResult of OK is what ends ShowDialog with OK, which makes
		/// ShowForm send the accept call.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlarmForm));
            this.buttonAccept = new DevExpress.XtraEditors.SimpleButton();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.labelAlarmDescription = new DevExpress.XtraEditors.LabelControl();
            this.labelUnit = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonAccept
            // 
            resources.ApplyResources(this.buttonAccept, "buttonAccept");
            this.buttonAccept.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("buttonAccept.Appearance.Font")));
            this.buttonAccept.Appearance.Options.UseFont = true;
            this.buttonAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // labelAlarmDescription
            // 
            resources.ApplyResources(this.labelAlarmDescription, "labelAlarmDescription");
            this.labelAlarmDescription.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelAlarmDescription.Appearance.Font")));
            this.labelAlarmDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelAlarmDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelAlarmDescription.Name = "labelAlarmDescription";
            // 
            // labelUnit
            // 
            resources.ApplyResources(this.labelUnit, "labelUnit");
            this.labelUnit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelUnit.Appearance.Font")));
            this.labelUnit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelUnit.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelUnit.Name = "labelUnit";
            // 
            // AlarmForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelUnit);
            this.Controls.Add(this.labelAlarmDescription);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.buttonAccept);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlarmForm";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AlarmForm_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion Methods
	}
}
