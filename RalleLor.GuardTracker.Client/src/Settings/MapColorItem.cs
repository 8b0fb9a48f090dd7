/*
 * Wraps one map color for an editing screen: the constructor copies the current color out of the
 * client's map settings, edits change only Color, and Save writes it back under the same id.
 */
using System.Drawing;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Client.Settings
{
    class MapColorItem
    {
        private readonly MapColorId colorId;
        private readonly string displayName;

        public MapColorItem(MapColorId colorId, GTStringId displayNameId)
        {
            this.colorId = colorId;
            displayName = GTLocalizer.GetString(displayNameId);
            Color = GTClient.Instance.Config.Settings.Map.GetColor(colorId);
        }

        public Color Color { get; set; }

        public string DisplayName
        {
            get
            {
                return displayName;
            }
        }

        public void Save()
        {
            GTClient.Instance.Config.Settings.Map.SetColor(colorId, Color);
        }

        public void Reset()
        {
            // Takes the color a freshly constructed MapSettingsConfig holds for this id; the
            // change stays local until Save is called.
            Color = new MapSettingsConfig().GetColor(colorId);
        }
    }
}
