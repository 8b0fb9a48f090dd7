using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Server;


namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// The client as GTClientStartup starts it, without the splash: the in-process server on an empty
    /// data folder of its own ($XDG_DATA_HOME), then GTClient connected with its callbacks. The user's
    /// config folder ($HOME, $XDG_CONFIG_HOME) is one for the whole run, because ClientConfig takes the
    /// path of config.xml once per process. Also answers the modal windows a test opens, from a timer of
    /// the test's thread.
    /// </summary>
    internal sealed class ClientTestHelper : IDisposable
    {
        private static readonly string[] Variables = { "HOME", "XDG_CONFIG_HOME", "XDG_DATA_HOME" };
        private readonly string[] savedValues;
        private static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "gt-client-config-" + Guid.NewGuid().ToString("N"));
        private readonly string dataHome;
        private bool connected;

        public ClientTestHelper()
        {
            savedValues = Variables.Select(Environment.GetEnvironmentVariable).ToArray();
            dataHome = Path.Combine(Path.GetTempPath(), "gt-client-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataHome);
            Environment.SetEnvironmentVariable("HOME", ConfigHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(ConfigHome, ".config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);

            var started = GTServerStartup.Start(null, null, new GTServerStartupOptions(true, true, null, 30));
            Server = started.Item1;
            DataSessionProvider = started.Item2;

            GTClient.CreateInstance(Server);
            GTClient.Instance.ConnectionManager.Connect();
            connected = true;
            GTClient.Instance.Initialize();
        }

        public IServer Server { get; }

        public IClientDataSessionProvider DataSessionProvider { get; }

        /// <summary>
        /// Runs action while the current thread waits in a modal loop: every 200 ms the timer hands
        /// the open forms to answer, until it returns true.
        /// </summary>
        public static T WhileAnswering<T>(Func<T> action, Func<Form[], bool> answer)
        {
            var timer = new Timer { Interval = 200 };
            var done = false;
            timer.Tick += (sender, e) =>
            {
                if (done)
                    return;
                var forms = Application.OpenForms.Cast<Form>().Where(form => form.Visible).ToArray();
                if (answer(forms))
                    done = true;
            };
            timer.Start();
            try
            {
                return action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// Runs action from the message loop once the timer's handler has returned (a modal window
        /// opened straight from the handler would hold the timer up).
        /// </summary>
        public static void Post(Control control, Action action)
        {
            control.BeginInvoke(action);
        }

        /// <summary>
        /// The message box among the forms (a form of no type of the tree), or null.
        /// </summary>
        public static Form FindMessageBox(Form[] forms)
        {
            return forms.FirstOrDefault(form => form.GetType().Namespace == "System.Windows.Forms");
        }

        /// <summary>
        /// The strings a form holds (Mono's message box keeps its text in a field of its own).
        /// </summary>
        public static string[] GetTexts(Form form)
        {
            return form.GetType()
                .GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .Where(field => field.FieldType == typeof(string))
                .Select(field => (string)field.GetValue(form))
                .Concat(new[] { form.Text })
                .Where(text => text != null)
                .ToArray();
        }

        /// <summary>
        /// Saves, the way the data editor does, the vehicle "Truck" (No. 1) in the group "Patrol" and
        /// the building "Depot" (No. 2) with the responsible "Nowak"; returns their ids.
        /// </summary>
        public ObjectId[] CreateUnits()
        {
            Server.DataEditorService.BeginUpdateDataModelAsync().GetAwaiter().GetResult();
            using (var session = DataSessionProvider.CreateClientSession())
            {
                var truck = session.CreateElement<IVehicle>();
                truck.Name = "Truck";
                truck.Number = 1;
                var depot = session.CreateElement<IBuilding>();
                depot.Name = "Depot";
                depot.Number = 2;
                var responsible = session.CreateElement<IResponsible>();
                responsible.Person.Surname = "Nowak";
                depot.EditorResponsibles.Add(responsible);
                var group = session.CreateElement<IGroup>();
                group.Name = "Patrol";
                group.EditorUnits.Add(truck);
                session.CommitChanges();
                Server.DataEditorService.EndUpdateDataModel();
                return new[] { truck.Id, depot.Id };
            }
        }

        /// <summary>
        /// Opens the main window as the program does after the login (admin) and runs check from its
        /// message loop once it has loaded (demo-mode message answered); then closes it.
        /// </summary>
        public void RunMainForm(Action<MainForm> check)
        {
            Assert.That(GTClient.Instance.LoginManager.TryLogin("admin", "admin"), Is.Null);
            GTClient.Instance.Start(DataSessionProvider);
            var form = GTClient.Instance.MainForm;
            Exception failure = null;
            var step = 0;
            WhileAnswering(() =>
            {
                Application.Run(form);
                return true;
            }, forms =>
            {
                var messageBox = FindMessageBox(forms);
                if (step == 0 && messageBox != null)
                {
                    messageBox.DialogResult = DialogResult.OK;
                    step = 1;
                }
                else if (step == 1 && messageBox == null && form.Visible)
                {
                    step = 2;
                    Post(form, () =>
                    {
                        try
                        {
                            check(form);
                        }
                        catch (Exception e)
                        {
                            failure = e;
                        }
                        form.Close();
                    });
                }
                else if (step == 2 && messageBox != null)
                {
                    messageBox.DialogResult = DialogResult.Yes;
                    return true;
                }
                return false;
            });
            GTClient.Instance.Shutdown();
            // The finalizers of the closed window's controls run now, not inside the next test's
            // modal loop (under Mono they may end it).
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// Lets the message loop run until condition holds (at most the given seconds); returns it.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        public static T FindControl<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single();
        }

        public void Dispose()
        {
            if (connected)
            {
                GTClient.Instance.ConnectionManager.Disconnect();
                ((IDisposable)GTClient.Instance.ConnectionManager).Dispose();
            }
            GTServerStartup.CloseAsync().GetAwaiter().GetResult();

            for (int i = 0; i < Variables.Length; i++)
                Environment.SetEnvironmentVariable(Variables[i], savedValues[i]);
            try
            {
                Directory.Delete(dataHome, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
