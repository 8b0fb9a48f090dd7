/*
 * Modal read-only viewer that loads the embedded eula.rtf resource into a rich edit control when
 * it is constructed; ShowForm creates, shows and disposes one instance.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Properties;
using RalleLor.GuardTracker.Client.Resources;
using System.IO;
using DevExpress.XtraRichEdit;

namespace RalleLor.GuardTracker.Client.Licensing
{
	public partial class EulaForm : XtraForm
	{
		const string eulaName = "eula.rtf";

		public EulaForm()
		{
			InitializeComponent();

			using (Stream stream = ResourceHelper.GetStream(string.Empty, eulaName))
			{
				// Rewinds the stream to its start before LoadDocument reads it as RTF.
				stream.Seek(0, SeekOrigin.Begin);
				richEditControl.LoadDocument(stream, DocumentFormat.Rtf);
			}
		}

		public static void ShowForm()
		{
			using (EulaForm form = new EulaForm())
				form.ShowDialog();
		}
	}
}
