/*
 * Property-grid editor that opens PasswordForm as a modal dialog and returns its Password when the
 * dialog ends with OK; on any other result the incoming value is returned unchanged.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.Password
{
    public class PasswordEditor : UITypeEditor
    {
        public PasswordEditor()
        {

        }
        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show a button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            using (PasswordForm form = new PasswordForm())
            {
                if (svc.ShowDialog(form) == DialogResult.OK)
                    value = form.Password;
            }
            return value;
        }
    }
}
