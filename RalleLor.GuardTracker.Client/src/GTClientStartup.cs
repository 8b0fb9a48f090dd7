/*
 * Entry point of the client. It installs the unhandled-exception handler, initializes the UI and
 * logging, ensures a single running instance, starts the embedded server behind a modal splash
 * screen, then runs the client until its main form closes. Nested try/finally blocks undo each
 * step in reverse: the client stops before the server, the server stops before the mutex closes,
 * and the handler is removed last. The server and data session provider reach StartClient through
 * static fields filled by the splash handler, so StartClient depends on StartServer having
 * completed.
 */
namespace RalleLor.GuardTracker.Client
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows.Forms;
	
	using RalleLor.GuardTracker.Common.Connections;
	using RalleLor.GuardTracker.Common.Diagnostics;
	using RalleLor.GuardTracker.Common.Localization;
	using RalleLor.GuardTracker.Common.ObjectFactory;
    using RalleLor.GuardTracker.Common.ObjectModel;
    using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
	using RalleLor.GuardTracker.Common.ServiceModel;
	using RalleLor.GuardTracker.Common.Utils;
	
	using RalleLor.GuardTracker.Client.Diagnostics;
	using RalleLor.GuardTracker.Client.Forms;
    using RalleLor.GuardTracker.Client.Licensing;
    using RalleLor.GuardTracker.Client.Utils;
	
	using RalleLor.GuardTracker.Server;
	

	static class GTClientStartup
	{
		private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();


		/// <summary>
		/// Exists only while the splash dialog is open and is cleared once the server has started.
		/// </summary>
		private static SplashForm splashForm;
		/// <summary>
		/// Filled by SplashFormShown and read by StartClient after the splash dialog has closed.
		/// </summary>
		private static IServer server;
        private static IClientDataSessionProvider dataSessionProvider;


		[STAThread]
		static void Main(string[] args)
		{
			UnhandledExceptionHandler.Instance.InstallExceptionHandler();

			try
			{
				UiHelper.StartupInitialization();
                LoggerHelper.InitializeLogger();

				Mutex mutex;
				// A second instance returns here before any server starts; the mutex stays open
				// until the client and server have stopped.
				if (!InstanceHelper.ValidateUniqueInstance(out mutex))
					return;

				try
				{
                    StartServer();

					try
					{
						StartClient();
					}
					finally
					{
						// Runs whether the client ends normally or throws.
						StopServer();
					}
				}
				finally
				{
					if (mutex != null)
						mutex.Close();
				}
			}
			finally
			{
				UnhandledExceptionHandler.Instance.UninstallExceptionHandler();
			}
		}

		private static void StartServer()
		{
            splashForm = new SplashForm();
            splashForm.SetDescription(GTLocalizer.GetString(GTStringId.StartServer));

            splashForm.Shown += SplashFormShown;
            // ShowDialog blocks while the Shown handler starts the server, and returns once that
            // handler closes the form.
            splashForm.ShowDialog();
		}

		/// <summary>
		/// Because this is an async void handler, an exception thrown here is raised on the UI
		/// synchronization context, where the installed thread-exception handler reports it.
		/// </summary>
		private static async void SplashFormShown(object sender, EventArgs args)
		{
            logger.Info("Splash screen shown");

            // Unsubscribed at once so that the server starts only on the first Shown.
            splashForm.Shown -= SplashFormShown;
			
			// Progress created on the UI thread posts status callbacks back to that thread, so the
			// splash text can be updated during the background start.
			var progress = new Progress<GTServerStartupStatus>();
			progress.ProgressChanged += ServerStartupProgressChanged;

			// The splash stays up for at least 5 seconds; a server that starts in 2 seconds still
			// waits the full 5.
			const int startServerMinimalDelaySeconds = 5;
			var taskMinDelay = Task.Delay(TimeSpan.FromSeconds(startServerMinimalDelaySeconds));

            var startServerOptions = new GTServerStartupOptions(true, true, null, 30);
            var taskStartServer = Task.Run(() =>
			{
                logger.Info("Start server");
			    return GTServerStartup.Start(null, progress, startServerOptions);
			});
			
			try
			{
                await Task.WhenAll(taskMinDelay, taskStartServer);
			}
			catch (Exception e)
			{
				//  показать ошибки внутренних таск
				throw taskStartServer.Exception?.Flatten() ?? e;
			}
			
			// Reached only after both tasks have completed, so Result does not block.
			server = taskStartServer.Result.Item1;
		    dataSessionProvider = taskStartServer.Result.Item2;

            progress.ProgressChanged -= ServerStartupProgressChanged;
			
			// Closing the dialog lets ShowDialog in StartServer return.
			splashForm.Close();
			splashForm.Dispose();
			splashForm = null;
		}

		/// <summary>
		/// Any status without a case here throws InternalException.
		/// </summary>
		private static void ServerStartupProgressChanged(object sender, GTServerStartupStatus status)
		{
		    switch (status)
		    {
                case GTServerStartupStatus.CreateData:
                    splashForm.SetDescription(GTLocalizer.GetString(GTStringId.CreateDataOnServer));
                    break;

                case GTServerStartupStatus.LoadData:
                    splashForm.SetDescription(GTLocalizer.GetString(GTStringId.LoadDataFromServer));
                    break;

                case GTServerStartupStatus.ConvertingDatabaseStructure:
                    splashForm.SetDescription(GTLocalizer.GetString(GTStringId.Msg_DBConverting));
                    break;

                case GTServerStartupStatus.VacuumingDatabase:
                    splashForm.SetDescription(GTLocalizer.GetString(GTStringId.Msg_DBVacuuming));
                    break;

                default:
                    throw new InternalException();
		    }
        }

		private static void StopServer()
		{
            logger.Info("Stop server");
		    // Runs the async close on the thread pool and blocks until it ends, so the wait does
		    // not depend on the UI thread running continuations.
		    Task.Run(() => GTServerStartup.CloseAsync()).GetAwaiter().GetResult();
        }

        private static void StartClient()
        {
            logger.Info("Start client");

            GTClient.CreateInstance(server);
            
            // A failed connect returns here, before the try, so no disconnect follows.
            if (!GTClient.Instance.ConnectionManager.Connect())
                return;

            GTClient.Instance.Initialize();
            // From here on, the connection is disconnected and disposed on every exit.
            try
            {
                // A false login result ends the client without starting it.
                if (!GTClient.Instance.LoginManager.Login(true))
                    return;

                LicenseHelper.StartupUserActions();

                GTClient.Instance.Start(dataSessionProvider);
                try
                {
                    // Blocks until the main form closes; Shutdown then runs even if the message
                    // loop throws.
                    Application.Run(GTClient.Instance.MainForm);
                }
                finally
                {
                    GTClient.Instance.Shutdown();
                }
            }
            finally
            {
                GTClient.Instance.ConnectionManager.Disconnect();
                ((IDisposable)GTClient.Instance.ConnectionManager).Dispose();
            }
        }
	}
}
