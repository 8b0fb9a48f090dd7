/*
 * Catches exceptions that escape the UI thread or the app domain, writes a fault report file and
 * shows UnhandledExceptionForm so the user can send it. A single lazily created instance is
 * installed at startup and removed at shutdown. The form calls back into it to save the edited
 * report and upload it. The upload runs curl.exe from the bin folder with a multipart POST and
 * counts as sent only when the output contains an HTTP 204 status line.
 */
namespace RalleLor.GuardTracker.Client.Diagnostics
{
	using System;
	using System.IO;
	using System.Net.Mail;
	using System.Text.RegularExpressions;
	using System.Threading;
	using System.Windows.Forms;
	
	using RalleLor.GuardTracker.Common.Diagnostics;
	using RalleLor.GuardTracker.Common.Utils;

	
	public class UnhandledExceptionHandler
	{
		private static UnhandledExceptionHandler instance;

	    /// <summary>
	    /// Matched against curl output, which includes the response headers because of -i.
	    /// Multiline lets ^ and $ match any line, such as "HTTP/1.1 204 No Content".
	    /// </summary>
	    private static readonly Regex HTTP_204 =
	        new Regex(@"^HTTP.* 204.*$", RegexOptions.Multiline);


        /// <summary>
        /// Created lazily without locking; the first caller creates the instance.
        /// </summary>
        public static UnhandledExceptionHandler Instance
        {
            get
            {
                if (instance == null)
                    instance = new UnhandledExceptionHandler();
                return instance;
            }
        }

        private UnhandledExceptionHandler()
		{
		}

        /// <summary>
        /// Each call adds another subscription, so a second call would show the dialog twice per
        /// exception.
        /// </summary>
        public void InstallExceptionHandler()
        {
            Application.ThreadException += OnThreadException;
            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;
        }

        public void UninstallExceptionHandler()
        {
            Application.ThreadException -= OnThreadException;
            AppDomain.CurrentDomain.UnhandledException -= OnCurrentDomainUnhandledException;
        }

        public string ReportUnhandledExceptionToFile(string message, string fileName)
        {
            return FaultMessageWriter.WriteToFile(message, fileName);
        }

        /// <summary>
        /// Returns false on any exception, and also when every SimpleSmtp attempt fails.
        /// </summary>
        public bool ReportUnhandledExceptionToEMail(string message)
        {
            try
			{
                string smtpMail = "noreply@vendor.example";

                var smtpMessage = new SmtpMessage(
                    smtpMail,
                    "support@vendor.example",
                    "unhandled exception",
                    message);
				var smtp = new SimpleSmtp("smtp.mail.example", smtpMail, CryptoUtils.DecryptByDESFromBase64(""));
				return smtp.SendMail(smtpMessage);
			}
			catch
			{
				return false;
			}
		}

	    public bool ReportUnhandledExceptionToServer(string fileName)
	    {
	        const string authorizationKey = "<AUTHORIZATION_KEY>";

            string subject = $"{AppHelper.AppInfo} error report";
            string body = subject;

	        string urlMail = "https://mail-gateway.example/api/sendmail";

            // Quotes inside the subject, body and path are backslash-escaped so that each -F value
            // stays one argument; attach=@ makes curl upload the file contents.
            string args = $"-i -H \"Authorization: Bearer {authorizationKey}\" " +
	                      $"-F subject=\"{EscapeQuotes(subject)}\" -F body=\"{EscapeQuotes(body)}\" -F attach=@\"{EscapeQuotes(fileName)}\" {urlMail}";

            string exeFileName = Path.Combine(AppHelper.GetBinPath(), "curl.exe");
	        string output;
	        // If the command fails to run, the method returns false without parsing any output.
	        bool ok = NativeCmdUtils.RunCmd(exeFileName, args, out output);
	        if (!ok)
	            return false;

	        // Only a 204 reply counts as success; any other status, including 200, returns false.
	        return HTTP_204.IsMatch(output);
        }

        private static string EscapeQuotes(string value)
        {
            return (value ?? string.Empty).Replace("\"", "\\\"");
        }

        /// <summary>
        /// The report file is written before the dialog opens, so a copy exists even if the user
        /// declines to send it.
        /// </summary>
        private void ReportUnhandledException(Exception exception)
        {
            string message = FaultMessageProvider.PrepareMessage(exception);

			string fileName = FaultMessageWriter.WriteToFile(message);

			UnhandledExceptionForm form = new UnhandledExceptionForm(this, message, fileName, exception);
            form.ShowDialog(Form.ActiveForm);
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ReportUnhandledException(e.Exception);
        }

        /// <summary>
        /// ExceptionObject need not be an Exception; other objects are ignored.
        /// </summary>
        private void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = e.ExceptionObject as Exception;
            if (exception != null)
                ReportUnhandledException(exception);
        }
	}
}
