/*
 * DevExpress bar subclass whose Text override passes straight to the base and carries attributes
 * that mark it localizable and hidden from layout serialization.
 */
namespace RalleLor.GuardTracker.Client.Utils
{
	using DevExpress.Utils.Serializing;


	public class GuardTrackerBar : DevExpress.XtraBars.Bar
	{
		#region Свойства

		[System.ComponentModel.Localizable(true)]
		[System.ComponentModel.Category("Appearance")]
		[XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
		#region Code
		public override string Text
		{
			get 
			{
				return base.Text;
			}
			set 
			{
				base.Text = value;
			}
		}
		#endregion

		#endregion

		public GuardTrackerBar()
		{}
	}
}
