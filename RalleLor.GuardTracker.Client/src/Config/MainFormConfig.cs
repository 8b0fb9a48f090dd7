/*
 * Persisted settings for the main window: the DevExpress look-and-feel style, the skin name and
 * the window layout. The defaults select a named skin and open the window maximized.
 */
using System.Runtime.Serialization;
using System.Windows.Forms;
using RalleLor.GuardTracker.Common.Config;
using LookAndFeelStyle = DevExpress.LookAndFeel.LookAndFeelStyle;

namespace RalleLor.GuardTracker.Client.Config
{
	[DataContract]
	public class MainFormConfig : ConfigBase
	{
		public MainFormConfig()
		{
		}

		[DataMember]
		public LookAndFeelStyle LookAndFeelStyle { get; set; }
		[DataMember]
		public string SkinName { get; set; }

		[DataMember]
		public FormLayoutConfig FormLayout { get; set; }

		protected override void SetDefaultValues()
		{
			LookAndFeelStyle = LookAndFeelStyle.Skin;
			SkinName = @"McSkin";
			// The layout object has to exist before its WindowState can be set on the next line.
			FormLayout = new FormLayoutConfig();
			FormLayout.WindowState = FormWindowState.Maximized;
		}
	}
}
