/*
 * Shared DevExpress UI setup. It holds the application-wide startup calls, a common locked-down
 * configuration for toolbars and bar managers, and a custom draw that writes a centered message
 * over an empty grid.
 */
using System.Drawing;
using System.Media;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Client.Forms
{
	internal static class UiHelper
	{
		/// <summary>
		/// Must run before any window is created, because SetCompatibleTextRenderingDefault throws
		/// once the application has created a window.
		/// </summary>
		public static void StartupInitialization()
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

			BonusSkins.Register();
			SkinManager.EnableFormSkins();
		}

		/// <summary>
		/// Bars take whole rows and wrap onto several lines. Users cannot close them or customize
		/// them.
		/// </summary>
		public static void DefaultInitBar(Bar bar)
		{
			bar.OptionsBar.AllowQuickCustomization = false;
			bar.OptionsBar.DisableClose = true;
			bar.OptionsBar.DisableCustomization = true;
			bar.OptionsBar.MultiLine = true;
			bar.OptionsBar.UseWholeRow = true;
		}

		public static void DefaultInitBarManager(BarManager barManager)
		{
			barManager.AllowShowToolbarsPopup = false;
			barManager.AllowQuickCustomization = false;
			barManager.AllowCustomization = false;
		}

		/// <summary>
		/// The grid's default background is drawn first, then the message is painted centered over
		/// it. Marking the event handled stops the grid drawing its own text. Out-of-memory uses
		/// red 16-point text; otherwise the appearance's color and font size apply.
		/// </summary>
		public static void DrawGridEmptyForeground(bool outOfMemory, CustomDrawEventArgs e)
		{
			string txt;
			Color clr;
			float sz;

			if (outOfMemory)
			{
				txt = GTLocalizer.GetString(GTStringId.GRID_OutOfMem);
				clr = Color.Red;
				sz = 16;
			}
			else
			{
				txt = GTLocalizer.GetString(GTStringId.GRID_Clear);
				clr = e.Appearance.ForeColor;
				sz = e.Appearance.Font.Size;
			}

			e.DefaultDraw();

			// Cloned so the shared GenericDefault instance is never changed; the format and font
			// are disposed after drawing.
			using (var format = (StringFormat)StringFormat.GenericDefault.Clone())
			using (var font = new Font("Tahoma", sz))
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;

				e.Appearance.DrawString(e.Cache, txt, e.Bounds, font, clr, format);
				e.Handled = true;
			}
		}
	}
}
