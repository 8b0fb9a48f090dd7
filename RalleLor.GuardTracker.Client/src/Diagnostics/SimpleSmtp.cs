/*
 * Sends a plain-text mail over a raw SMTP conversation on port 25. SimpleSmtp connects, reads the
 * greeting, sends HELO, and, when a user name is set, upgrades to TLS and logs in. It then sends
 * MAIL FROM, RCPT TO for each recipient, DATA with the text that SmtpMessage builds, and QUIT.
 * Every step goes through SendSmtpCommand, which writes a line and throws unless the reply starts
 * with the expected code. The shared stream field holds the current connection stream, and login
 * swaps in the TLS stream so that all later traffic is encrypted.
 */
namespace RalleLor.GuardTracker.Client.Diagnostics
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Security;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	
	
	public class SimpleSmtp
	{
		private string userName;
		private string password;
		private string server;
		/// <summary>
		/// Set in SendMailCore before the first command and replaced by the TLS stream in
		/// SmtpLogin; SendData and RecieveData always use whatever it currently holds.
		/// </summary>
		private Stream stream;


		public SimpleSmtp(string server, string userName, string password)
		{
			this.server = server;
			this.userName = userName;
			this.password = password;
		}

		
		/// <summary>
		/// Makes up to 5 full attempts, each on a fresh connection, and pauses 500 ms after every
		/// failed one, including the last. It returns false only when all five fail.
		/// </summary>
		public bool SendMail(SmtpMessage message)
		{
			const int attemptsCount = 5;
			for (int i = 0; i < attemptsCount; ++i)
			{
				if (SendMailCore(message))
					return true;

				Thread.Sleep(500);
			}
			return false;
		}

		private bool SendMailCore(SmtpMessage message)
		{
			try
			{
				IPHostEntry hostEntry = Dns.GetHostEntry(server);
				using (TcpClient client = new TcpClient())
				{
					// Only the first resolved address is used. Any exception here or from a failed
					// command is caught below and becomes a false result, which SendMail retries.
					client.Connect(hostEntry.AddressList[0], 25);
					stream = client.GetStream();
					
					// An empty command sends nothing and only reads the server greeting, which
					// must start with 220.
					SendSmtpCommand(client, "", "220");

					SendSmtpCommand(client, "HELO " + Environment.MachineName);

					SmtpLogin(client);
				
					SendSmtpCommand(client, "MAIL FROM: <" + message.From + ">");
				
					string[] recipients = message.GetRecipients();
					for (int i = 0; i < recipients.Length; ++i)
						SendSmtpCommand(client, "RCPT TO: <" + recipients[i] + ">");
									
					SendSmtpCommand(client, "DATA", "354");

					// The data text ends with a line holding a single dot, so the default 250
					// check confirms that the server accepted the message.
					SendSmtpCommand(client, message.GetData());
									
					// An empty expected reply matches any response, so QUIT cannot fail the
					// attempt.
					SendSmtpCommand(client, "QUIT", ""); 
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void SmtpLogin(TcpClient client)
		{
			// Without a user name the session continues unencrypted and without AUTH.
			if (string.IsNullOrEmpty(userName))
				return;

			// The credentials go only over the connection that STARTTLS has encrypted.
			SendSmtpCommand(client, "STARTTLS", "220");
			SslStream sslStream = new SslStream(stream);
			sslStream.AuthenticateAsClient(server);
			stream = sslStream;
			// The greeting is repeated over the encrypted stream because the SMTP session starts
			// afresh after STARTTLS.
			SendSmtpCommand(client, "HELO " + Environment.MachineName);

			// Each AUTH LOGIN prompt is compared with 334 followed by the Base64 form of the
			// prompt text; after the password the server must answer 235.
			SendSmtpCommand(client, "auth login", "334 " + ToBase64("Username:"));

			SendSmtpCommand(client, ToBase64(userName), "334 " + ToBase64("Password:"));
				
			SendSmtpCommand(client, ToBase64(password), "235");
		}

		private string ToBase64(string value)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
		}
		
		private void SendSmtpCommand(TcpClient client, string command)
		{
			SendSmtpCommand(client, command, "250");
		}

		private void SendSmtpCommand(TcpClient client, string command, string expectedResponse)
		{
			if (!SendSmtpCommandCore(client, command, expectedResponse))
				throw new Exception(string.Format("The following command failed to send: {0}", command));
		}

		private bool SendSmtpCommandCore(TcpClient client, string command, string expectedResponse)
		{
			// Send the command depending on whether it's a connection response command or not 
			if (command.Length > 0)
			{
				SendData(client, command + Environment.NewLine);
			}

			// Acquire the response
			string response = AcquireResponse(client);
								
			// The search covers only the first expectedResponse.Length characters, so this is a
			// prefix check: "250 OK" matches "250", but "550 250" does not. An empty expected
			// string always matches, and an empty reply never matches a non-empty one.
			int index = response.IndexOf(expectedResponse, 0, Math.Min(expectedResponse.Length, response.Length));
			return (index >= 0);
		}

		private void SendData(TcpClient client, string data) 
		{
			byte[] requestData = Encoding.UTF8.GetBytes(data);
			
			
			stream.Write(requestData, 0, requestData.Length);
		}
	
		private string AcquireResponse(TcpClient client) 
		{
			// Polls every 10 ms for about 5 seconds and returns the first non-empty read. On
			// timeout the empty result fails any non-empty expected code.
			TimeSpan timeout = TimeSpan.FromSeconds(5);
			
			DateTime start = DateTime.Now;
			do 
			{
			
				Thread.Sleep(10);
				
				string result = RecieveData(client);
				if (!string.IsNullOrEmpty(result))
					return result;
			
			} while ((DateTime.Now - start) <= timeout);
			
			return string.Empty;
		}
		
		private string RecieveData(TcpClient client) 
		{
			// Availability is checked on the raw network stream, while the read goes through the
			// stream field, which may be the TLS wrapper.
			if (!client.GetStream().DataAvailable)
				return string.Empty;

			byte[] buffer = new Byte[client.ReceiveBufferSize]; 

			stream.Read(buffer, 0, client.ReceiveBufferSize);
				
			return Encoding.UTF8.GetString(buffer);
		}
	}
	
	/// <summary>
	/// Holds one message's fields; they are read-only after construction.
	/// </summary>
	public class SmtpMessage
	{
		private string from;
		private string to;
		private string subject;
		private string body;
		
		public SmtpMessage(string from, string to, string subject, string body)
		{
			this.from = from;
			this.to = to;
			this.subject = subject;
			this.body = body;
		}
		
		public string From
		{
			get { return from; } 
		}

		public string To
		{
			get { return to; } 
		}
		
		public string Subject
		{
			get { return subject; } 
		}
		
		public string Body
		{
			get { return body; } 
		}
		
		/// <summary>
		/// Always a single recipient: the To address.
		/// </summary>
		public string[] GetRecipients()
		{
			return new []{ to };
		}
		
		/// <summary>
		/// Builds the headers, a blank separator line and the body, then a line with only a dot,
		/// which ends the SMTP DATA section.
		/// </summary>
		public string GetData() 
		{
			StringBuilder builder = new StringBuilder();
			
			builder.Append("To: " + To);
			builder.Append(Environment.NewLine);
			
			builder.Append("From: " + From);
			builder.Append(Environment.NewLine);
			
			builder.Append("Subject: " + Subject);
			builder.Append(Environment.NewLine);
			
			builder.Append("Content-Type: text/plain; charset=UTF-8");
			builder.Append(Environment.NewLine);

			builder.Append("Content-Transfer-Encoding: 8bit");
			builder.Append(Environment.NewLine);
	
			builder.Append(Environment.NewLine);
			builder.Append(Body);
			builder.Append(Environment.NewLine);
			builder.Append(Environment.NewLine);
			builder.Append(".");
			builder.Append(Environment.NewLine);

			return builder.ToString();
		}
	}
}
