/*
 * Puts a CollectionEditorControl over the given list in a modal dialog with OK and Cancel buttons,
 * whose DialogResult closes it; what follows on either result is up to whoever shows the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor
{
    /// <summary>
    /// Dialog over a collection editor control, closed with OK or Cancel.
    /// </summary>
    public class CollectionEditorForm : XtraForm
    {
        public CollectionEditorForm(IElementSession session, Type elementType, Action<IElement> initNewElement,
            IBindingList list, bool enableModifications)
        {
            // EnableModifications shows or hides the editor's add and delete buttons.
            var editorControl = new CollectionEditorControl(session, elementType, initNewElement)
            {
                Dock = DockStyle.Fill,
                EnableModifications = enableModifications
            };
            var okButton = new SimpleButton { Text = GTLocalizer.GetString(GTStringId.Caption_OK), DialogResult = DialogResult.OK };
            var cancelButton = new SimpleButton { Text = GTLocalizer.GetString(GTStringId.Caption_Cancel), DialogResult = DialogResult.Cancel };
            // Right-to-left flow with Cancel added first puts Cancel at the far right and OK to
            // its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);

            // The bottom button bar is added last, so it is docked first and the Fill editor takes
            // the remaining space.
            Controls.Add(editorControl);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(720, 480);
            // The list is bound only after the control and its layout are built.
            editorControl.DataSource = list;
        }
    }
}
