/*
 * Drives the client's unhandled-exception path end to end on a real message loop. Separately, it
 * checks that the plain SMTP client keeps its credentials back from a server that offers no TLS.
 * The first test throws from a form's Paint handler and answers each window that appears through a
 * step counter, recording the fault form's texts and the send error before closing everything. The
 * second test sets up a scripted mail server on loopback and inspects every line it received.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NUnit.Framework;
using RalleLor.GuardTracker.Client.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// An exception nothing catches on the UI thread, with the handler GTClientStartup installs: the
    /// fault file written by FaultMessageWriter, the form showing the error; Send ends at the send
    /// attempt's own error (no mail gateway here), Don't send closes the form.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class UnhandledExceptionTests
    {
        [Test]
        public void UnhandledException_WritesFaultFile_ShowsForm_SendFailsWithItsError()
        {
            var faults = AppHelper.GetUserDataFullPath("Faults");
            // Files already in the fault folder are remembered so that the one this test writes
            // can be told apart afterwards.
            var before = Directory.Exists(faults) ? Directory.GetFiles(faults) : new string[0];
            string shown = null, details = null;
            string[] sendError = null;
            var step = 0;
            var form = new Form();
            var thrown = false;
            // Painting happens inside Application.Run, so the throw comes from the UI thread; the
            // thrown flag keeps later repaints, such as those after the fault form closes, from
            // throwing again.
            form.Paint += (sender, e) =>
            {
                if (thrown)
                    return;
                thrown = true;
                throw new InvalidOperationException("bad input 42");
            };
            // The handler is installed before the message loop starts so it is in place when Paint
            // throws; the finally block removes it so later tests run without it.
            UnhandledExceptionHandler.Instance.InstallExceptionHandler();
            try
            {
                // The callback walks a small state machine over the open windows. Step 0 waits for
                // the fault form and clicks Send, step 1 takes the text of the message box the
                // failed send shows, step 2 clicks Don't send once that box is gone, and step 3
                // waits for the fault form to close and ends the loop.
                ClientTestHelper.WhileAnswering(() =>
                {
                    Application.Run(form);
                    return true;
                }, forms =>
                {
                    var faultForm = forms.OfType<UnhandledExceptionForm>().FirstOrDefault();
                    var messageBox = ClientTestHelper.FindMessageBox(forms);
                    if (step == 0 && faultForm != null)
                    {
                        shown = ClientTestHelper.FindControl<Control>(faultForm, "lblUnhandledException").Text;
                        details = ClientTestHelper.FindControl<Control>(faultForm, "tbDetails").Text;
                        step = 1;
                        // The Send click is posted rather than made here, because the send ends in
                        // a message box that step 1 must be able to see and answer.
                        ClientTestHelper.Post(faultForm, () => ClientTestHelper.FindControl<Button>(faultForm, "btnSend").PerformClick());
                    }
                    else if (step == 1 && messageBox != null)
                    {
                        sendError = ClientTestHelper.GetTexts(messageBox);
                        messageBox.DialogResult = DialogResult.OK;
                        step = 2;
                    }
                    else if (step == 2 && messageBox == null && faultForm != null)
                    {
                        ClientTestHelper.FindControl<Button>(faultForm, "btnDontSend").PerformClick();
                        step = 3;
                    }
                    else if (step == 3 && faultForm == null)
                    {
                        // ExitThread is posted to the form's thread so that Application.Run
                        // returns and WhileAnswering's first function can finish.
                        ClientTestHelper.Post(form, Application.ExitThread);
                        return true;
                    }
                    return false;
                });
            }
            finally
            {
                UnhandledExceptionHandler.Instance.UninstallExceptionHandler();
                form.Dispose();
            }

            // Single fails unless exactly one new fault file appeared during the test.
            var written = Directory.GetFiles(faults).Except(before).Single();
            Assert.That(shown, Is.EqualTo("InvalidOperationException: bad input 42"));
            Assert.That(File.ReadAllText(written), Does.Contain(AppHelper.AppInfo).And.Contain("System.InvalidOperationException: bad input 42"));
            Assert.That(details, Does.Contain("bad input 42"));
            // With no mail gateway the send fails, and its message has to name the address the
            // report was meant for.
            Assert.That(sendError.Any(text => text.Contains("support@vendor.example")), Is.True, "the send attempt's error");
            // Step 3 is reached only after every window was answered in order.
            Assert.That(step, Is.EqualTo(3));
        }

        [Test]
        public void SimpleSmtp_SendsTheCredentialsOnlyAfterStartTls()
        {
            // a mail server on this machine that offers no TLS
            var listener = new TcpListener(IPAddress.Loopback, 25);
            listener.Start();
            var received = new List<string>();
            Task.Run(() =>
            {
                // Connections are accepted until listener.Stop in the finally block makes
                // AcceptTcpClient throw, which ends this task.
                while (true)
                    using (var client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream()))
                    using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        writer.WriteLine("220 ready");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // The list is filled on the listener task and read on the test thread,
                            // hence the lock on both sides.
                            lock (received)
                                received.Add(line);
                            // STARTTLS is refused, the auth login line gets a 334 challenge, and
                            // every other line gets 250, so only the client's own check keeps the
                            // credentials back.
                            writer.WriteLine(line == "STARTTLS" ? "454 TLS not available" : line == "auth login" ? "334 VXNlcm5hbWU6" : "250 ok");
                        }
                    }
            });
            try
            {
                // SendMail has to report failure once STARTTLS is refused, rather than log in
                // without encryption.
                Assert.That(new SimpleSmtp("127.0.0.1", "reporter", "secret").SendMail(new SmtpMessage("a@example.org", "b@example.org", "s", "b")), Is.False);
            }
            finally
            {
                listener.Stop();
            }
            lock (received)
            {
                Assert.That(received, Does.Contain("STARTTLS"));
                // The user name in base64, the form AUTH LOGIN sends it in, must never have
                // reached the server.
                Assert.That(received, Has.None.EqualTo(Convert.ToBase64String(Encoding.UTF8.GetBytes("reporter"))));
            }
        }
    }
}
