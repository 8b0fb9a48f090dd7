// Stand-in for DevExpress text editors (TextEdit, ButtonEdit, MemoEdit, HyperLinkEdit): a hosted TextBox (or
// LinkLabel) whose text is the EditValue, with editor buttons on the right.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    [Flags]
    public enum ShowNullValuePromptOptions { Default = 0, EmptyValue = 1, EditorFocused = 2, EditorReadOnly = 4, EditValue = 8 }

    public class TextEdit : BaseEdit
    {
        public TextEdit()
        {
            var editor = CreateInnerEditor();
            HostInner(editor);
            editor.TextChanged += (s, e) => { if (!IsUpdatingDisplay) OnInnerTextChanged(); };
            editor.Validating += (s, e) => OnInnerValidating(e);
            Size = new Size(100, Math.Max(20, Math.Max(editor.Height, editor.PreferredSize.Height)));
            DuringDisplayUpdate(ApplyProperties);
        }

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }

        public RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)PropertiesCore;

        internal virtual Control CreateInnerEditor() { return new TextBox(); }

        internal TextBox TextBox => Inner as TextBox;

        public override string Text
        {
            get => Inner == null ? base.Text : Inner.Text;
            set {
                if (Inner == null)
                    base.Text = value;
                else
                    SetEditValue(value, false);
            }
        }

        internal virtual void OnInnerTextChanged()
        {
            SetEditValue(Inner.Text, true);
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// The mask is checked only when the editor validates, and a mismatch cancels the focus
        /// change. DevExpress masks also filter keystrokes while the user types.
        /// </summary>
        internal virtual void OnInnerValidating(CancelEventArgs e)
        {
            if (!Properties.Mask.Accepts(Inner.Text)) {
                if (Properties.Mask.BeepOnError)
                    System.Media.SystemSounds.Beep.Play();
                e.Cancel = true;
            }
        }

        internal override void UpdateDisplay()
        {
            var text = EditValue is string s ? s : Properties.GetDisplayText(EditValue);
            if (Inner.Text != text) {
                Inner.Text = text;
                OnTextChanged(EventArgs.Empty);
            }
        }

        internal override void OnPropertiesChanged()
        {
            DuringDisplayUpdate(ApplyProperties);
            base.OnPropertiesChanged();
        }

        /// <summary>
        /// Only MaxLength and ReadOnly reach the inner text box. NullValuePrompt is never shown in
        /// this stub, whereas DevExpress draws the prompt in an empty editor.
        /// </summary>
        internal virtual void ApplyProperties()
        {
            if (TextBox != null) {
                TextBox.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
                TextBox.ReadOnly = Properties.ReadOnly || IsTextEditorDisabled;
            }
        }

        internal virtual bool IsTextEditorDisabled => false;
    }

    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };

        public ButtonEdit()
        {
            Controls.Add(buttonPanel);
            buttonPanel.SendToBack();
            BuildButtons();
        }

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }

        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)PropertiesCore;

        public event ButtonPressedEventHandler ButtonClick;

        // Popup, spin and link editors draw their own buttons.
        internal virtual bool ShowsEditorButtons => true;

        internal override bool IsTextEditorDisabled => Properties.TextEditStyle != TextEditStyles.Standard;

        internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            BuildButtons();
        }

        internal void PerformButtonClick(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            ButtonClick?.Invoke(this, e);
            Properties.RaiseButtonClick(this, e);
        }

        void BuildButtons()
        {
            if (buttonPanel == null)
                return;
            buttonPanel.SuspendLayout();
            foreach (Control c in buttonPanel.Controls)
                c.Dispose();
            buttonPanel.Controls.Clear();
            if (ShowsEditorButtons) {
                foreach (var button in Properties.Buttons) {
                    if (button == null)
                        continue;
                    var b = new Button { Text = button.Glyph, Width = 24, Height = Math.Max(16, Height), Margin = Padding.Empty, FlatStyle = FlatStyle.System, TabStop = false };
                    var current = button;
                    b.Click += (s, e) => PerformButtonClick(current);
                    buttonPanel.Controls.Add(b);
                }
            }
            buttonPanel.Visible = buttonPanel.Controls.Count > 0;
            buttonPanel.ResumeLayout();
        }
    }

    public class MemoEdit : TextEdit
    {
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }

        internal override Control CreateInnerEditor() { return new TextBox { Multiline = true, AcceptsReturn = true, AutoSize = false }; }

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)PropertiesCore;

        public bool UseOptimizedRendering { get; set; }

        // Mono sizes a multi-line text box to the last height given to it explicitly when its handle is made.
        protected override void OnResize(EventArgs e)
        {
            if (TextBox != null)
                TextBox.Height = ClientSize.Height;
            base.OnResize(e);
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            TextBox.ScrollBars = Properties.ScrollBars;
            TextBox.WordWrap = Properties.WordWrap;
        }
    }

    // A link whose text is the EditValue; a click opens it.
    public class HyperLinkEdit : ButtonEdit
    {
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemHyperLinkEdit(); }

        internal override Control CreateInnerEditor()
        {
            var link = new LinkLabel { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
            link.LinkClicked += (s, e) => OpenLink();
            return link;
        }

        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)PropertiesCore;

        internal override bool ShowsEditorButtons => false;

        void OpenLink()
        {
            var target = Convert.ToString(EditValue);
            if (string.IsNullOrEmpty(target))
                return;
            try {
                Process.Start(target);
            } catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException || ex is System.IO.FileNotFoundException) {
                // No program here opens links.
            }
        }
    }
}
