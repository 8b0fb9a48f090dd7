/*
 * Lets the user turn each of twelve alarm and event sounds on or off, choose a wav file for each,
 * and preview it. Restore builds the SoundItem list and fills the checked list with it. After
 * that, selecting, checking or editing a path writes straight into the matching SoundItem, and
 * Save only persists those items. Previews are tracked through the Id each SoundItem gets back
 * from SoundUtils.Play, and StopAll walks soundItemList, so Restore must run before any selection,
 * playback or Closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Client.Settings
{
    public partial class SoundsSettings : XtraUserControl, ISettingsControl
    {
        public SoundsSettings()
        {
            InitializeComponent();
            // Replace the designer's plain-text captions with play and stop glyphs.
            buttonPlay.Text = "►";
            buttonStop.Text = "■";
            // Attached here rather than in the designer so the handler can be detached while the
            // path is set from code.
            SubscribePathChanged();
        }

        /// <summary>
        /// Recreated on every Restore, which drops unsaved edits made to the previous items; null
        /// until the first Restore.
        /// </summary>
        private List<SoundItem> soundItemList;

        #region ISettingsControl

        void ISettingsControl.Restore()
        {
            soundItemList = new List<SoundItem>();
            soundItemList.Add(new SoundItem(SoundId.InputsAlarm, GTStringId.Caption_SoundInputsAlarm));
            soundItemList.Add(new SoundItem(SoundId.GeoReceiverAlarm, GTStringId.Caption_SoundGeoRecieverAlarm));
            soundItemList.Add(new SoundItem(SoundId.ExternalPowerOffAlarm, GTStringId.Caption_SoundExternalPowerOffAlarm));
            soundItemList.Add(new SoundItem(SoundId.BatteryLowAlarm, GTStringId.Caption_SoundBatteryLowAlarm));
            soundItemList.Add(new SoundItem(SoundId.TestVoiceCallFailAlarm, GTStringId.Caption_SoundTestVoiceCallFailAlarm));
            soundItemList.Add(new SoundItem(SoundId.CaseOpenAlarm, GTStringId.Caption_SoundCaseOpenAlarm));
            soundItemList.Add(new SoundItem(SoundId.ModemFail, GTStringId.Caption_SoundModemFail));
            soundItemList.Add(new SoundItem(SoundId.ModbusNetFail, GTStringId.Caption_SoundModbusNetFail));
            soundItemList.Add(new SoundItem(SoundId.ModbusConnectionLost, GTStringId.Caption_SoundModbusConnectionLost));
            soundItemList.Add(new SoundItem(SoundId.CommandFail, GTStringId.Caption_SoundCommandFail));
            soundItemList.Add(new SoundItem(SoundId.Arm, GTStringId.Caption_SoundArm));
            soundItemList.Add(new SoundItem(SoundId.Disarm, GTStringId.Caption_SoundDisarm));

            listSounds.Items.Clear();
            // Each row stores its SoundItem as the item value, which SelectedSoundItem and
            // listSounds_ItemCheck read back.
            foreach (SoundItem soundItem in soundItemList)
                listSounds.Items.Add(soundItem, soundItem.DisplayName, soundItem.Enabled ? CheckState.Checked : CheckState.Unchecked, true);
            listSounds.SelectedIndex = 0;
        }

        /// <summary>
        /// Edits are already in the SoundItem objects when they are made, so this only asks each
        /// one to persist.
        /// </summary>
        void ISettingsControl.Save()
        {
            foreach (SoundItem soundItem in soundItemList)
                soundItem.Save();
        }

        void ISettingsControl.Closing()
        {
            StopAll();
        }


        #endregion

        /// <summary>
        /// Null when no row is selected or the selected row's value is not a SoundItem.
        /// </summary>
        private SoundItem SelectedSoundItem
        {
            get
            {
                ListBoxItem selectedItem = listSounds.SelectedItem as ListBoxItem;
                if (selectedItem == null)
                    return null;
                return selectedItem.Value as SoundItem;
            }
        }

        private void SubscribePathChanged() { textBoxPath.TextChanged += new EventHandler(textBoxPath_TextChanged); }
        private void UnsubscribePathChanged() { textBoxPath.TextChanged -= new EventHandler(textBoxPath_TextChanged); }

        private void listSounds_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Detach first so showing the new item's path is not written back to it as an edit;
            // the finally block reattaches even after the early return.
            UnsubscribePathChanged();
            try
            {
                StopAll();
                if (SelectedSoundItem == null)
                    return;
                textBoxPath.Text = SelectedSoundItem.Path;
            }
            finally
            {
                SubscribePathChanged();
            }
        }

        /// <summary>
        /// Every text change, whether typed or picked in the dialog, updates the selected item's
        /// path at once and stops its preview, because the stored Id belongs to the old file.
        /// </summary>
        private void textBoxPath_TextChanged(object sender, EventArgs e)
        {
            if (SelectedSoundItem != null)
            {
                SelectedSoundItem.Path = textBoxPath.Text;
                Stop(SelectedSoundItem);
            }
        }

        /// <summary>
        /// Read the row from e.Index, not the selection, because a box can be toggled on a row that
        /// is not selected.
        /// </summary>
        private void listSounds_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            SoundItem checkedItem = listSounds.Items[e.Index].Value as SoundItem;
            if (checkedItem != null)
                checkedItem.Enabled = e.State == CheckState.Checked;
        }

        private void buttonPlay_Click(object sender, EventArgs e)
        {
            if (SelectedSoundItem != null)
                Play(SelectedSoundItem);
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            if (SelectedSoundItem != null)
                Stop(SelectedSoundItem);
        }

        private void textBoxPath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                // Any exception here, for example from a malformed path, is ignored and the dialog
                // opens in its previous directory.
                openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(textBoxPath.Text);
            }
            catch { }

            if (openFileDialog.ShowDialog() == DialogResult.OK)
                textBoxPath.Text = openFileDialog.FileName;
        }

        private void Play(SoundItem soundItem)
        {
            // Stop every item first, so playback started through Play leaves only this one sound
            // playing.
            StopAll();
            // Keep the returned Id so Stop can end this playback later.
            soundItem.Id = SoundUtils.Play(soundItem.Path);
        }

        private void StopAll()
        {
            foreach (SoundItem soundItem in soundItemList)
                Stop(soundItem);
        }

        private static void Stop(SoundItem soundItem)
        {
            SoundUtils.Stop(soundItem.Id);
            // A null Id marks the item as not playing.
            soundItem.Id = null;
        }
    }
}
