using System;
using System.Windows.Forms;
using RalleLor.GuardTracker.Common.DataEditor;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor
{
    /// <summary>
    /// Opens the data editor on a session, showing the selected unit first.
    /// </summary>
    public static class DataEditorLauncher
    {
        /// <summary>
        /// True when the user closed the editor with OK, so the session holds changes to commit.
        /// </summary>
        public static bool EditData(IElementSession session, IUnit selectedUnit, Action<Form> layoutHook,
            DataEditorDebugObjectsInfo debugObjectsInfo)
        {
            using (var form = new DataEditorForm(session, selectedUnit))
            {
                layoutHook?.Invoke(form);
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
