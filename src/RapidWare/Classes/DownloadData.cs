using System.IO;
using System.Net;

namespace RapidWare.Classes
{
	/// <summary>
	/// Die statische Create-Methode liefert für eine URL ein DownloadData-Objekt.
	/// </summary>
	public class DownloadData
	{
		private HttpWebResponse response;
		private Stream stream;
		private long size;
		private long start;
		private bool progressKnown;

		/// <summary>
		/// Makes two requests: a HEAD request for the size, then the real request. An existing file
		/// is resumed only when the size is known and resumeDownload is set. Otherwise the file is
		/// deleted.
		/// </summary>
		public static DownloadData Create(string url, string file, string cookie, bool resumeDownload)
		{
			bool progressKnown;
			bool rangingRequest = false;
			long size = GetFileSize(url, out progressKnown, cookie);
			long start = 0;
			HttpWebRequest request = GetRequest(url, cookie);
			
			if (progressKnown && File.Exists(file))
			{
                //get the size of the existing file to resume downlaod.
				start = new FileInfo(file).Length;

				// A file whose length equals the remote size is kept as complete, and
				// DownloadStream then returns Stream.Null.
				if (start != size)
				{
					if (resumeDownload)
					{
						rangingRequest = true;
						// Asks for bytes from start to the end. For example, a 300-byte partial
						// file resumes at offset 300.
						request.AddRange(start);
					}
					else
					{
						File.Delete(file);
						start = 0;
					}
				}
			}
            else if (File.Exists(file))
            {
                File.Delete(file);
            }

            //if resuming was initiated but the URI does not support the ranging header,
            //delete the local file and start over.
			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			if (rangingRequest && response.StatusCode == HttpStatusCode.OK)
			{
				File.Delete(file);
				start = 0;
			}

			return new DownloadData(response, size, start, progressKnown);
		}

		/// <summary>
		/// Returns ContentLength from a HEAD request, which is -1 when the server sends none, and
		/// progressKnown says which case applies. Errors from GetResponse pass to the caller after
		/// the response is closed.
		/// </summary>
		public static long GetFileSize(string url, out bool progressKnown, string cookie)
		{
			HttpWebResponse response = null;
			long fileSize = -1;
			try
			{
				HttpWebRequest request = GetRequest(url, cookie);
				request.Method = "HEAD";

				response = (HttpWebResponse)request.GetResponse();
				fileSize = response.ContentLength;
				if (fileSize == -1)
				{
					progressKnown = false;
				}
				else
				{
					progressKnown = true;
				}
			}
			finally
			{
				if (response != null)
					response.Close();
			}

			return fileSize;
		}

		/// <summary>
		/// The body of a GET as text, for the API's and the homepage's answers and web pages.
		/// Errors pass to the caller.
		/// </summary>
		public static string GetText(string url)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Timeout = 30000;
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				return reader.ReadToEnd();
			}
		}

		public static HttpWebRequest GetRequest(string url, string cookie)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // The cookie string is sent as the Cookie header exactly as given.
            request.Headers.Add("Cookie: " + cookie);
            return request;
		}

		private DownloadData(HttpWebResponse response, long size, long start, bool progressKnown)
		{
			this.response = response;
			this.size = size;
			this.start = start;
			this.stream = null;
			this.progressKnown = progressKnown;
		}

		public Stream DownloadStream
		{
			get 
			{
				if (start == size)
					return Stream.Null;

				// The response stream is fetched once and the same stream is returned on later
				// reads.
				if (stream == null)
					stream = response.GetResponseStream();

				return stream; 
			}
		}

		public long FileSize
		{
			get { return size; }
		}

		public long StartPoint
		{
			get { return start; }
		}

		public string DownloadState
		{
			get { return response.StatusCode.ToString(); }
		}

		public bool IsProgressKnown
		{
			get { return progressKnown; }
		}

		public void Close()
		{
			response.Close();
		}
	}
}
