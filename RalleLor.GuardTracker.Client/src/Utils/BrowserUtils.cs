/*
 * Opens a URL in the user's default browser, but only when that browser's executable path names
 * Chrome or Yandex. The path is read from the per-user https association in the Windows registry.
 * When the lookup or the process start fails, or the browser does not match, an error message is
 * shown instead.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using Microsoft.Win32;
using System;
using System.Diagnostics;

namespace RalleLor.GuardTracker.Client.Utils
{
	internal static class BrowserUtils
	{
		public static void StartCompatibleBrowser(string url)
		{
			var path = string.Empty;

			try
			{
				path = GetDefaultBrowserPath();
			}
			catch(Exception ex)
			{
				MsgHelper.Error(ex.Message);
				return;
			}

			if(!string.IsNullOrEmpty(path))
				path = path.ToLower();

			// The lowered path must contain "chrome" or "yandex". An empty path, returned when
			// either registry key is missing, also ends here.
			if(string.IsNullOrEmpty(path) || (!path.Contains("chrome") && !path.Contains("yandex")))
			{
				MsgHelper.Error(GTLocalizer.GetString(GTStringId.Msg_NoDefaultCompatibleBrowser));
				return;
			}
			
			using(var p = new Process())
			{
				p.StartInfo = new ProcessStartInfo(path);
				// Quotes the whole URL as a single argument, with embedded quotes turned into %22
				// so they cannot close it early.
				p.StartInfo.Arguments = $"\"{url?.Replace("\"", "%22")}\"";

				try
				{
					p.Start();
				}
				catch(Exception ex)
				{
					MsgHelper.Error(ex.Message);
				}
			}
		}

		private static string GetDefaultBrowserPath()
		{
			//https://stackoverflow.com/a/17599003
			var keySubPath = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice";
			var key = Registry.CurrentUser.OpenSubKey(keySubPath, false);
			if(null == key)
				return string.Empty;
			var browser = key.GetValue("ProgId") as string;
			key.Close();

			var browserCmd = Registry.ClassesRoot.OpenSubKey(browser + @"\shell\open\command", false);
			if(null == browserCmd)
				return string.Empty;
			var selection = browserCmd.GetValue(null) as string;
			browserCmd.Close();

			// Takes the text inside the first pair of quotes, e.g. "C:\b\chrome.exe" -- "%1" gives
			// C:\b\chrome.exe. A command without quotes throws here, and the caller reports it.
			var bwserPath = selection.Split('"')[1];

			return bwserPath;
		}
	}
}
