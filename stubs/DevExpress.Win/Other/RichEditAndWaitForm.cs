// Stand-in for DevExpress.XtraRichEdit.RichEditControl (a hosted RichTextBox) and
// DevExpress.XtraWaitForm.ProgressPanel (caption, description and a marquee progress bar).
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { Simple, Draft, PrintLayout }
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml }

    public class RichEditMailMergeOptions
    {
        public bool KeepLastParagraph { get; set; }
    }

    public class RichEditControlOptions
    {
        public RichEditMailMergeOptions MailMerge { get; } = new RichEditMailMergeOptions();
    }

    public class RichEditControl : Control
    {
        readonly RichTextBox box = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };

        public RichEditControl()
        {
            Controls.Add(box);
            Size = new Size(300, 200);
        }

        /// <summary>
        /// Stored only: the stub always shows its one text box, whereas RichEditControl switches
        /// between its simple, draft and print-layout views by this value.
        /// </summary>
        public RichEditViewType ActiveViewType { get; set; }
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public bool ReadOnly { get => box.ReadOnly; set => box.ReadOnly = value; }

        // RTF that the text box cannot read is shown as plain text.
        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            if (format == DocumentFormat.Rtf) {
                buffer.Position = 0;
                try {
                    box.LoadFile(buffer, RichTextBoxStreamType.RichText);
                    return;
                } catch (ArgumentException) {
                }
            }
            // Html and OpenXml also end up here, shown as raw UTF-8 text, whereas RichEditControl
            // renders both formats.
            box.Text = Encoding.UTF8.GetString(buffer.ToArray());
        }
    }
}

namespace DevExpress.XtraWaitForm
{
    public class ProgressPanel : Control
    {
        readonly ProgressBar bar = new ProgressBar { Style = ProgressBarStyle.Marquee, Height = 12, Dock = DockStyle.Bottom };
        string caption = "Please Wait";
        string description = "Loading ...";
        int captionToDescriptionDistance;
        ContentAlignment contentAlignment = ContentAlignment.MiddleLeft;

        public ProgressPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Controls.Add(bar);
            Size = new Size(246, 66);
            Appearance.Changed += (s, e) => { Appearance.ApplyTo(this); Invalidate(); };
            AppearanceDescription.Changed += (s, e) => Invalidate();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        /// <summary>
        /// Never read in this stub, which draws with plain WinForms colours; in DevExpress the
        /// panel is drawn in the skin its LookAndFeel selects.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public string Caption { get => caption; set { caption = value; Invalidate(); } }
        public string Description { get => description; set { description = value; Invalidate(); } }
        public int CaptionToDescriptionDistance { get => captionToDescriptionDistance; set { captionToDescriptionDistance = value; Invalidate(); } }
        public ContentAlignment ContentAlignment { get => contentAlignment; set { contentAlignment = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var area = new Rectangle(4, 2, ClientSize.Width - 8, ClientSize.Height - bar.Height - 4);
            using (var bold = new Font(Font, FontStyle.Bold)) {
                int captionHeight = TextRenderer.MeasureText(caption ?? string.Empty, bold).Height;
                var wrap = AppearanceDescription.TextOptions.WordWrap == WordWrap.Wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
                TextRenderer.DrawText(e.Graphics, caption, bold, new Rectangle(area.X, area.Y, area.Width, captionHeight), ForeColor, TextFormatFlags.Left | TextFormatFlags.NoPrefix);
                var descriptionArea = new Rectangle(area.X, area.Y + captionHeight + captionToDescriptionDistance, area.Width, Math.Max(0, area.Height - captionHeight - captionToDescriptionDistance));
                var color = AppearanceDescription.ForeColor.IsEmpty ? ForeColor : AppearanceDescription.ForeColor;
                TextRenderer.DrawText(e.Graphics, description, AppearanceDescription.HasFont ? AppearanceDescription.Font : Font, descriptionArea, color, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPrefix | wrap);
            }
        }
    }
}
