using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using RalleLor.GuardTracker.Common.Authentication;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.DatabaseService;
using RalleLor.GuardTracker.Server;

namespace RalleLor.GuardTracker.Tests.Server
{
    /// <summary>
    /// The server as the client starts it (GTServerStartup.Start with the client's options), on an
    /// empty data folder of its own ($XDG_DATA_HOME). Default settings keep the TCP and HTTP
    /// workers disabled, and no worker is started here.
    /// </summary>
    [TestFixture]
    public class ServerTests
    {
        /// <summary>
        /// Resolved under XDG_DATA_HOME, so each test gets its own database file.
        /// </summary>
        private const string DatabaseName = "GuardTracker.db";
        private string dataHome;
        private string savedDataHome;
        private IServer server;
        private IClientDataSessionProvider sessions;

        [SetUp]
        public void SetUp()
        {
            // Saved so TearDown restores it for later fixtures in the same process.
            savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // A fresh folder per test, so every Start begins on an empty database.
            dataHome = Path.Combine(Path.GetTempPath(), "gt-server-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        }

        [TearDown]
        public void TearDown()
        {
            // Only tests that started the server close it. A test that closes it itself sets
            // server to null first.
            if (server != null)
                GTServerStartup.CloseAsync().GetAwaiter().GetResult();
            server = null;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
            Directory.Delete(dataHome, true);
        }

        private IServer Start()
        {
            var started = GTServerStartup.Start(null, null, new GTServerStartupOptions(true, true, null, 30));
            server = started.Item1;
            sessions = started.Item2;
            return server;
        }

        private static string[] ReadMessages(IElementSession session)
        {
            return session.GetElements<IRecord>().Select(record => record.Message).ToArray();
        }

        [Test]
        public void Start_OnEmptyDataFolder_CreatesDatabaseAndStarts_CloseAsyncStops()
        {
            // Checked before Start: the path lies in this test's folder and no file exists yet.
            string path = AppHelper.GetDatabaseFullPath(DatabaseName);
            Assert.That(path, Does.StartWith(dataHome));
            Assert.That(File.Exists(path), Is.False);

            Start();
            Assert.That(File.Exists(path), Is.True);
            using (IElementSession session = sessions.CreateClientSession())
                Assert.That(ReadMessages(session), Does.Contain(GTLocalizer.GetString(GTStringId.Caption_ServerStartup)));

            GTServerStartup.CloseAsync().GetAwaiter().GetResult();
            // Prevents TearDown from closing a second time.
            server = null;

            // Reopens the database after the server is closed, to read the shutdown record written
            // while closing.
            using (var provider = DatabaseInitializer.InitializeDatabase(DatabaseName, false, false, null, dsp => null))
            using (IElementSession session = provider.CreateServerSession())
                Assert.That(ReadMessages(session), Does.Contain(GTLocalizer.GetString(GTStringId.Caption_ServerShutdown)));
        }

        [Test]
        public void Login_AcceptsAdminAdmin_RefusesWrongPasswordAndUnknownUser()
        {
            ILoginService login = Start().LoginService;

            // A fresh database accepts admin/admin.
            LoginInfo admin = login.Login(new UserCredentials { Username = "admin", Password = "admin" });
            Assert.That(admin.Result, Is.EqualTo(LoginResult.Success));
            using (IElementSession session = sessions.CreateClientSession())
                Assert.That(admin.UserId, Is.EqualTo(session.GetElements<IUser>().Single(user => user.Login == "admin").Id));

            Assert.That(login.Login(new UserCredentials { Username = "admin", Password = "wrong" }).Result, Is.EqualTo(LoginResult.InvalidPassword));
            Assert.That(login.Login(new UserCredentials { Username = "nobody", Password = "admin" }).Result, Is.EqualTo(LoginResult.UserNotFound));
        }

        [Test]
        public void License_NoLicence_DemoMode_LicenceFileRefused()
        {
            ILicenseService license = Start().LicenseService;
            Assert.That(license.IsLicenseEmpty(), Is.True);
            Assert.That(license.IsDemoModeEnabled(), Is.True);
            Assert.That(license.GetCurrentLicenseInfo().IsDemoModeEnabled, Is.True);
            Assert.That(license.GetLicenseDescription(), Is.EqualTo(GTLocalizer.GetString(GTStringId.Caption_LicenseDescriptionEmpty)));

            string file = Path.Combine(dataHome, "GuardTracker.lic");
            // Bytes 0 to 255 in order, which the test expects to parse as no licence.
            File.WriteAllBytes(file, Enumerable.Range(0, 256).Select(i => (byte)i).ToArray());
            byte[] data = File.ReadAllBytes(file);
            Assert.That(license.GetLicenseInfo(data).IsEmpty, Is.True);

            // Setting unreadable data leaves the licence empty and demo mode on.
            license.SetLicense(data);
            Assert.That(license.IsLicenseEmpty(), Is.True);
            Assert.That(license.IsDemoModeEnabled(), Is.True);
        }
    }
}
