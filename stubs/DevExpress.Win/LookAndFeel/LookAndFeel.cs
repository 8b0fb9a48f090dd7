// Stand-in for DevExpress.LookAndFeel, DevExpress.Skins and DevExpress.UserSkins: the chosen style and skin
// name are kept and reported, but nothing is painted with them (skins stay out).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public class UserLookAndFeel : IDisposable
    {
        internal static readonly UserLookAndFeel Default = new UserLookAndFeel();

        LookAndFeelStyle style = LookAndFeelStyle.Skin;
        string skinName = "DevExpress Style";
        UserLookAndFeel parent;
        bool useDefault = true;

        public event EventHandler StyleChanged;

        public UserLookAndFeel ParentLookAndFeel
        {
            get => parent;
            set { parent = value; OnStyleChanged(); }
        }

        public bool UseDefaultLookAndFeel { get => useDefault; set { useDefault = value; OnStyleChanged(); } }

        public LookAndFeelStyle Style { get => Active.style; set { style = value; useDefault = false; OnStyleChanged(); } }
        public string SkinName => Active.skinName;
        public Color SkinMaskColor { get; set; }
        public Color SkinMaskColor2 { get; set; }

        public void SetSkinStyle(string name)
        {
            skinName = name;
            style = LookAndFeelStyle.Skin;
            useDefault = false;
            OnStyleChanged();
        }

        // A look-and-feel that follows its parent (or the default one) reports that one's settings.
        UserLookAndFeel Active => !useDefault || this == Default ? this : (parent ?? Default).Active;

        void OnStyleChanged() { StyleChanged?.Invoke(this, EventArgs.Empty); }

        public void Dispose() { parent = null; }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }

        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }

    public class LookAndFeelHelper
    {
        /// <summary>
        /// Returns the color unchanged in this stub, while DevExpress gives the active skin's color
        /// for a system color.
        /// </summary>
        public static Color GetSystemColor(UserLookAndFeel lookAndFeel, Color color) { return color; }
    }
}

namespace DevExpress.LookAndFeel.Helpers
{
    public class ControlUserLookAndFeel : UserLookAndFeel
    {
        public ControlUserLookAndFeel(Control owner) { Owner = owner; }

        internal Control Owner { get; }
    }
}

namespace DevExpress.Skins
{
    public class SkinContainer
    {
        internal SkinContainer(string name) { SkinName = name; }
        public string SkinName { get; }
    }

    public class SkinContainerCollection : DxCollection<SkinContainer>
    {
    }

    // Skin names offered by the look-and-feel menu; the stand-in draws no skin.
    public class SkinManager
    {
        static readonly SkinManager defaultManager = new SkinManager();

        SkinManager()
        {
            foreach (var name in new[] { "DevExpress Style", "Black", "Blue", "Caramel", "Coffee", "Lilian", "Money Twins", "Office 2007 Blue", "McSkin" })
                Skins.Add(new SkinContainer(name));
        }

        public static SkinManager Default => defaultManager;
        public SkinContainerCollection Skins { get; } = new SkinContainerCollection();

        /// <summary>
        /// An empty body here, while DevExpress has forms draw skinned title bars and borders after
        /// this call.
        /// </summary>
        public static void EnableFormSkins() { }
    }
}

namespace DevExpress.UserSkins
{
    // The bonus skin names are already in SkinManager's list; nothing is painted with them.
    public class BonusSkins
    {
        public static void Register() { }
    }
}
