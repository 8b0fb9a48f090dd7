using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalleLor.GuardTracker.Client;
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
