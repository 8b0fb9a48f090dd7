/*
 * Wraps one sound's settings for editing: the constructor keeps that sound's SoundConfig and
 * copies its Path and Enabled into properties, which change freely until Save copies them back
 * into the same object.
 */
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Client.Settings
{
    class SoundItem
    {
        private readonly SoundConfig soundConfig;
        private readonly string displayName;


        public SoundItem(SoundId soundId, GTStringId displayNameId)
        {
            soundConfig = GTClient.Instance.Config.Settings.Sound.GetSoundConfig(soundId);
            displayName = GTLocalizer.GetString(displayNameId);
            Path = soundConfig.Path;
            Enabled = soundConfig.Enabled;
        }

        public string DisplayName
        {
            get
            {
                return displayName;
            }
        }

        public string Path { get; set; }

        public bool Enabled { get; set; }

        public int? Id { get; set; }

        /// <summary>
        /// Writes into the config object fetched at construction, so edits are discarded if Save is
        /// never called.
        /// </summary>
        public void Save()
        {
            soundConfig.Path = Path;
            soundConfig.Enabled = Enabled;
        }
    }
}
