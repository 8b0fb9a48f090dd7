using System;
using System.IO;
using System.Net;

namespace RalleLor.TileEngine {
	/// <summary>
	/// Fetches a URL with an HTTP GET into memory. Returns null on any failure, so callers on worker
	/// threads need not catch.
	/// </summary>
	public class WebUriStreamCreator {
		readonly string url;
		readonly string userAgent;

		public WebUriStreamCreator(string url, string userAgent) {
			this.url = url;
			this.userAgent = userAgent;
		}
		/// <summary>
		/// The body as a MemoryStream at position 0 (its buffer may be read with GetBuffer), or null
		/// when the request fails or the status is not a success.
		/// </summary>
		public Stream CreateStream() {
			try {
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				if (!string.IsNullOrEmpty(userAgent))
					request.UserAgent = userAgent;
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
					int status = (int)response.StatusCode;
					if (status < 200 || status > 299)
						return null;
					MemoryStream result = new MemoryStream();
					using (Stream body = response.GetResponseStream())
						body.CopyTo(result);
					result.Position = 0;
					return result;
				}
			}
			catch (Exception) {
				return null;
			}
		}
	}
}
