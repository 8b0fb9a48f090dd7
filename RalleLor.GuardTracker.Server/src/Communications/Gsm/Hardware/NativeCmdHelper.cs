/*
 * Restarts a USB device by running a command-line tool from the application's bin folder, choosing
 * the build that matches the OS bitness and passing the port name. The tool's standard output is
 * streamed into a log. The process gets 30 seconds and is killed if it runs longer or if waiting
 * fails. Success means it exited with code 0, and the collected log goes back through the out
 * parameter on every path.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
	internal static class NativeCmdHelper
	{
		/// <summary>
		/// 30 * 1000 = 30000 ms.
		/// </summary>
		private const int processCompletionTimeout = 30 * 1000;
		
		public static bool RestartUsbDevice(string portName, out string log)
		{
			StringBuilder logBuilder = new StringBuilder();
			try
			{
				string progName = String.Format("wincmd_{0}.exe", Environment.Is64BitOperatingSystem ? "x64" : "x86");
				
				ProcessStartInfo startInfo = new ProcessStartInfo();
				startInfo.FileName = Path.Combine(AppHelper.GetBinPath(), progName);
				// Double quotes are stripped so the port name cannot close the quoted argument
				// early, and null becomes an empty string. Example: COM5 gives -rvv "COM5".
				startInfo.Arguments = String.Format("-rvv \"{0}\"", (portName ?? String.Empty).Replace("\"", String.Empty));
				startInfo.CreateNoWindow = true;
				startInfo.UseShellExecute = false;
				startInfo.RedirectStandardOutput = true;
				logBuilder.AppendLine(String.Format("Start command: {0} {1}.", startInfo.FileName, startInfo.Arguments));
				using (Process process = new Process())
				{
					process.StartInfo = startInfo;
					// Lines arrive on another thread once BeginOutputReadLine has run. The end of
					// the stream arrives as null Data and appends an empty line.
					process.OutputDataReceived += (sender, e) => logBuilder.AppendLine(e.Data);

					try
					{
						if (!process.Start())
						{
							logBuilder.AppendLine("No process resource is started, probably existing process is reused.");
							return false;
						}
					}
					catch (Win32Exception e)
					{
						logBuilder.AppendLine(e.Message);
						return false;
					}
					
					process.BeginOutputReadLine();
					bool completed = false;
					try
					{
						completed = process.WaitForExit(processCompletionTimeout);
					}
					catch (Exception e)
					{
						// Only these exception kinds become a logged failure; anything else
						// propagates, while the outer finally still fills in the log.
						if (e is Win32Exception || e is SystemException)
						{
							logBuilder.AppendLine(e.Message);
							KillProcess(process, logBuilder);
							return false;
						}
						throw;
					}
					if (!completed)
					{
						logBuilder.AppendLine(String.Format("Process isn't completed after {0} ms.", processCompletionTimeout));
						KillProcess(process, logBuilder);
						return false;
					}

					// The timed wait has already succeeded, so this call returns promptly. The
					// parameterless overload also waits until the redirected output has been fully
					// read, so the log is complete.
					try
					{
						process.WaitForExit(); // this is a fix for "InvalidOperationException: Can't get the process ExitCode"
					}
					catch (Exception e)
					{
						if (e is Win32Exception || e is SystemException)
						{
							logBuilder.AppendLine(e.Message);
							KillProcess(process, logBuilder);
							return false;
						}
						throw;
					}

					return process.ExitCode == 0;
				}
			}
			finally
			{
				log = logBuilder.ToString();
			}
		}

		private static void KillProcess(Process process, StringBuilder logBuilder)
		{
			logBuilder.AppendLine("Killing the process...");
			try
			{
				process.Kill();
			}
			catch (Exception e)
			{
				// InvalidOperationException covers a process that has already exited. These are
				// only logged; any other exception is rethrown.
				if (e is Win32Exception || e is InvalidOperationException)
					logBuilder.AppendLine(e.Message);
				else
					throw;
			}
		}
	}
}
