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
        /// True when the user closed the editor with OK, so the session holds changes the caller
        /// commits. Where the session supports it, the editor works in a nested unit of work whose
        /// OK commits into the session only; Cancel leaves the session as it was.
        /// </summary>
        public static bool EditData(IElementSession session, IUnit selectedUnit, Action<Form> layoutHook,
            DataEditorDebugObjectsInfo debugObjectsInfo)
        {
            if (!session.IsNestedSupported)
                return ShowEditor(session, selectedUnit, layoutHook);
            using (var nestedSession = session.BeginNestedUnitOfWork())
                return ShowEditor(nestedSession, selectedUnit, layoutHook) && session.HasChanges;
        }

        private static bool ShowEditor(IElementSession session, IUnit selectedUnit, Action<Form> layoutHook)
        {
            using (var form = new DataEditorForm(session, selectedUnit))
            {
                layoutHook?.Invoke(form);
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
