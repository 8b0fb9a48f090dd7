/*
 * Checks that the log grid's first column width round-trips through ILayoutManager on the running
 * main window. A widened column is saved into the config's LogGridView string, and a later change
 * is undone by RestoreLayout. ResetLayout followed by RestoreLayout brings back the designer
 * width. The work runs inside the answering callback once the demo-mode message is answered and
 * the form is visible; the widths are asserted only after Application.Run has returned and the
 * client has shut down.
 */
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Client.Forms;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// The layout of the main window through ILayoutManager as the program uses it: saved into the
    /// config at exit, restored at the next load, put back to the designer's layout by View › Reset layout.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class LayoutTests
    {
        [Test]
        public void MainFormLayout_SavedRestoredAndReset()
        {
            using (var client = new ClientTestHelper())
            {
                Assert.That(GTClient.Instance.LoginManager.TryLogin("admin", "admin"), Is.Null);
                GTClient.Instance.Start(client.DataSessionProvider);
                var form = GTClient.Instance.MainForm;
                ILayoutManager layout = form;
                int defaultWidth = 0, restoredWidth = 0, resetWidth = 0;
                string saved = null;
                var step = 0;
                ClientTestHelper.WhileAnswering(() =>
                {
                    Application.Run(form);
                    return true;
                }, forms =>
                {
                    var messageBox = ClientTestHelper.FindMessageBox(forms);
                    if (messageBox != null)
                    {
                        // The first box is answered OK; any later box, such as the one the posted
                        // Close brings up, is answered Yes.
                        messageBox.DialogResult = step == 0 ? DialogResult.OK : DialogResult.Yes;
                        step = 1;
                        return step == 2;
                    }
                    if (step != 1 || !form.Visible)
                        return false;
                    // The grid view is a private field of LogControl read by reflection, so
                    // renaming that field breaks this lookup.
                    var column = ((GridView)typeof(RalleLor.GuardTracker.Client.Logging.LogControl)
                        .GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.Log)).Columns[0];
                    defaultWidth = column.Width;
                    column.Width = defaultWidth + 77;
                    layout.SaveLayout();
                    saved = GTClient.Instance.Config.Layout.LogGridView;
                    // Moving to a different width before RestoreLayout proves that the restored
                    // defaultWidth + 77 comes from the config, not from the column keeping its
                    // width.
                    column.Width = defaultWidth + 5;
                    layout.RestoreLayout();
                    restoredWidth = column.Width;
                    // ResetLayout alone is not asserted. The following RestoreLayout must give the
                    // designer width, e.g. defaultWidth rather than defaultWidth + 77.
                    layout.ResetLayout();
                    layout.RestoreLayout();
                    resetWidth = column.Width;
                    step = 2;
                    ClientTestHelper.Post(form, () => form.Close());
                    return false;
                });
                GTClient.Instance.Shutdown();

                // The saved layout string holds the width as a tab-delimited field, so the +77
                // value must appear between tabs.
                Assert.That(saved, Does.Contain("\t" + (defaultWidth + 77) + "\t"), "saved into the config");
                Assert.That(restoredWidth, Is.EqualTo(defaultWidth + 77), "restored from the config");
                Assert.That(resetWidth, Is.EqualTo(defaultWidth), "reset to the designer's layout");
            }
        }
    }
}
