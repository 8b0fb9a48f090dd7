using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using NUnit.Framework;
using NUnit.Framework.Interfaces;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Server;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Tests.Server
{
    /// <summary>
    /// A device stand-in of stubs/ on a serial line (its run.sh: socat makes a pseudo-terminal, PORT links to it),
    /// started once for the fixture and killed after it; and for each test the server as the client starts it, on
    /// an empty data folder of its own. The fixtures give each test a minute at most ([Timeout] is not inherited).
    /// </summary>
    public abstract class SerialDeviceTestBase
    {
        private string standInDir;
        private Process standIn;
        private string dataHome;
        private string savedDataHome;

        protected IServer Server { get; private set; }
        protected IDataSessionProvider Data { get; private set; }
        protected string Port => Path.Combine(standInDir, "tty");
        protected string StateDir => Path.Combine(standInDir, "state");

        /// <summary>The stand-in's folder in stubs/ and its arguments after PORT and STATE_DIR.</summary>
        protected abstract string[] StandIn { get; }

        [OneTimeSetUp]
        public void StartStandIn()
        {
            standInDir = Path.Combine(Path.GetTempPath(), "gt-serial-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(standInDir);
            string root = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", ".."));
            string script = Path.Combine(root, "stubs", StandIn[0], "run.sh");
            string args = string.Join(" ", new[] { Port, StateDir }.Concat(StandIn.Skip(1)));
            standIn = Process.Start(new ProcessStartInfo("bash", $"-c \"exec bash {script} {args} 2>{standInDir}/log\"") { UseShellExecute = false });
            WaitUntil(() => File.Exists(Port) || standIn.HasExited, 20, "the stand-in's port");
            Assert.That(standIn.HasExited, Is.False, StandInLog);
        }

        [OneTimeTearDown]
        public void StopStandIn()
        {
            if (standIn != null && !standIn.HasExited)
                standIn.Kill();
            standIn?.WaitForExit(5000);
            Directory.Delete(standInDir, true);
        }

        [SetUp]
        public void StartServer()
        {
            savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            dataHome = Path.Combine(Path.GetTempPath(), "gt-server-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            Server = GTServerStartup.Start(null, null, new GTServerStartupOptions(true, true, null, 30)).Item1;
            Data = GetService<IDataSessionProvider>();
        }

        [TearDown]
        public void StopServer()
        {
            if (TestContext.CurrentContext.Result.Outcome.Status == TestStatus.Failed)
                TestContext.Out.WriteLine(StandInLog);
            bool closed = GTServerStartup.CloseAsync().Wait(TimeSpan.FromSeconds(30));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
            Directory.Delete(dataHome, true);
            Assert.That(closed, Is.True, "the server to close");
        }

        /// <summary>What the stand-in wrote to its standard error (each command or packet it answered).</summary>
        protected string StandInLog
        {
            get
            {
                using (var stream = new FileStream(Path.Combine(standInDir, "log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        /// <summary>A service of the running server, as its own container builds it.</summary>
        protected T GetService<T>()
        {
            var services = (IServiceProvider)typeof(GTServer).GetField("serviceProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server);
            return (T)services.GetService(typeof(T));
        }

        /// <summary>A remote command as a task gets it from the queue; its state changes go nowhere.</summary>
        protected class CommandData : ITaskRemoteCommandData
        {
            public CommandData(RemoteCommand command) => Command = command;
            public RemoteCommand Command { get; }
            public void SetCommandStateStart(bool online) { }
            public void SetCommandStateFinish(FinishStatus finishStatus, string failedReason) { }
            public void SetCommandStateProgress(double value) { }
            public void SetCommandStateOnline(bool value) { }
            public void SetCommandStateCancelling() { }
        }

        protected IRecord[] ReadRecords()
        {
            using (IElementSession session = Data.CreateServerSession())
                return session.GetElements<IRecord>();
        }

        protected static void WaitUntil(Func<bool> condition, int seconds, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    Assert.Fail("Timed out waiting for " + what);
                Thread.Sleep(100);
            }
        }
    }
}
