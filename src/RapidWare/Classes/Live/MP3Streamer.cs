/*
 * Copies the body of one GET request, sent with the given cookie, into the caller's stream through
 * a 2,000,000-byte buffer until a read returns 0 at the end of the response.
 */
using System;
using System.IO;
using System.Net;
using RapidWare.Classes;

namespace RapidWare.Classes.Live
{
    public class MP3Streamer
    {
        public void StreamMP3(Stream stream, string url, string cookie)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;

            try
            {
                request = DownloadData.GetRequest(url, cookie);
                response = (HttpWebResponse)request.GetResponse();

                int bufferSize = 2000000;
                Byte[] buffer = new Byte[bufferSize];

                int readBytes;
                Stream responseStream = response.GetResponseStream();
                while ((readBytes = responseStream.Read(buffer, 0, bufferSize)) > 0)
                {
                    stream.Write(buffer, 0, readBytes);
                }
            }
            finally
            {
                // Runs even when the request, a read or a write throws; only the response is
                // closed, never the caller's stream.
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// Returns 0 for any URL and cookie without sending a request.
        /// </summary>
        public long GetFileSize(string url, string cookie)
        {
            return 0;
        }
    }
}
