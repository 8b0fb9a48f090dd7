/*
 * Runs the desktop application. Main installs the exception handler, prepares the UI and logging,
 * and exits early if another instance holds the single-instance mutex. It then starts the
 * in-process server behind a modal splash form, connects and logs in the client, and runs the main
 * form until it closes. The nested finally blocks undo each stage in reverse order: client
 * shutdown, connection shutdown, server stop, mutex close and handler removal. The data-session
 * provider returned by the server start is kept in a static field and handed to
 * GuardTrackerClient.Start.
 */
using System;
using System.Runtime.Remoting.Services;
using System.Threading.Tasks;
using System.Windows.Forms;
using RalleLor.GuardTracker.Client.Connection;
using RalleLor.GuardTracker.Client.Context;
using RalleLor.GuardTracker.Client.Diagnostics;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.Licensing;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server;

namespace RalleLor.GuardTracker.Client
{
	static class GuardTrackerClientStartup
	{
        static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger ();

		[STAThread]
        static void Main(string[] args)
        {
	        UnhandledExceptionHandler.Instance.InstallExceptionHandler();

            try
            {
				UiHelper.StartupInitialization ();

				LoggerHelper.InitilaizeLogger ();


				// Returning here still passes through the outer finally, so the exception handler
				// is removed.
				if (!AppHelper.ValidateUniqueInstance (out var mutex))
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
						// Runs even when the connection or login fails and StartClient returns
						// early.
						StopServer();
					}
				}
				finally
				{
					mutex?.Close();
				}
            }
            finally
            {
                UnhandledExceptionHandler.Instance.UninstallExceptionHandler();
            }
        }

		static SplashForm splashForm;
		static IClientDataSessionProvider dataSessionProvider;

	    static void StartServer ()
	    {
		    splashForm = new SplashForm ();

		    splashForm.SetDescription (GTLocalizer.GetString (GTStringId.SplashFormPreparingServer));

			splashForm.Shown += SplashFormShown;

		    // ShowDialog blocks until SplashFormShown closes the form, so on success StartServer
		    // returns only after the server start has finished.
		    splashForm.ShowDialog ();
	    }

	    static async void SplashFormShown (object sender, EventArgs args)
	    {
	        logger.Info ("Splash screen shown.");

		    splashForm.Shown -= SplashFormShown;

		    // Progress<T> captures the UI synchronization context when it is constructed, so
		    // ServerStartupProgressChanged runs on the UI thread and may update the splash form.
		    var progress = new Progress<GTServerStartupStatus>();
		    progress.ProgressChanged += ServerStartupProgressChanged;

			// Awaiting this together with the server task keeps the splash visible for at least
			// five seconds, even when the server starts faster.
			var taskMinDelay = Task.Delay (TimeSpan.FromSeconds (5));

		    var taskStartServer = Task.Run
				(
					() =>
					{
						logger.Info ("Start server.");
						return (object) GuardTrackerServerStartup.Start (progress);
					}
				);

		    try
		    {
			    await Task.WhenAll (taskMinDelay, taskStartServer);
		    }
		    catch (Exception e)
		    {
			    // Prefers the server task's flattened AggregateException, so a server failure
			    // surfaces with all its inner exceptions rather than only the first one that await
			    // rethrows.
			    throw taskStartServer.Exception?.Flatten () ?? e;
		    }

		    // Reading Result does not block here, because both tasks have already completed.
		    dataSessionProvider = (IClientDataSessionProvider)taskStartServer.Result;

			progress.ProgressChanged -= ServerStartupProgressChanged;

		    splashForm.Close();
		    splashForm.Dispose();
		    splashForm = null;
	    }		

	    static void ServerStartupProgressChanged (object sender, GTServerStartupStatus status)
	    {
		    switch (status)
		    {
				case GTServerStartupStatus.CheckingDatabase:
					splashForm.SetDescription (GTLocalizer.GetString (GTStringId.SplashFormCheckingDatabase));
					break;

				case GTServerStartupStatus.Done:
					splashForm.SetDescription (GTLocalizer.GetString (GTStringId.SplashFormServerStarted));
					break;

				// Any status other than these two is treated as an internal error.
				default:
					// ReSharper disable once LocalizableElement
					throw new InternalException ();
		    }
	    }

	    static void StopServer()
	    {
		    logger.Info ("Stop server.");
			GuardTrackerServerStartup.Shutdown ();
	    }

	    static void StartClient()
		{
            logger.Info("Start client.");

			// Connect server
			if (!ConnectionManager.Instance.Connect())
				return;

			// The connection is shut down on every path after a successful Connect, including a
			// failed login.
			try
			{
				// Login
				if (!GuardTrackerClient.Instance.LoginManager.Login(true))
					return;

				LicenseHelper.StartupUserActions();

				GuardTrackerClient.Instance.Start(dataSessionProvider);

				try
				{
					Application.Run(GuardTrackerClient.Instance.MainForm);
				}
				finally
				{
					// Saves the config and disposes the form after the message loop ends, before
					// the outer finally closes the connection.
					GuardTrackerClient.Instance.Shutdown();
				}
			}
			finally
			{
				ConnectionManager.Instance.Shutdown();
			}

		}
	}
}
