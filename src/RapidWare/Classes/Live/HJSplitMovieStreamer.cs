/*
 * Streams a movie stored as several parts into one output stream by fetching each URL in
 * movie.Links in order with the given cookie and copying its body, so the parts are written back
 * to back. GetFileSize adds up the sizes that HEAD requests report for the parts.
 */
using System;
using System.IO;
using System.Net;
using RapidWare.Classes;

namespace RapidWare.Classes.Live
{
    public class HJSplitMovieStreamer
    {
        public void StreamMovie(Stream stream, Movie movie, string cookie)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;

            try
            {
                for (int i = 0; i < movie.Links.Count; i++)
                {
                    // Closes the previous part's response before requesting the next, so at most
                    // one response is open at a time.
                    if (response != null)
                    {
                        response.Close();
                        response = null;
                    }

                    request = DownloadData.GetRequest(movie.Links[i], cookie);
                    response = (HttpWebResponse)request.GetResponse();

                    // A new 2,000,000-byte buffer is allocated for each part.
                    int bufferSize = 2000000;
                    Byte[] buffer = new Byte[bufferSize];

                    int readBytes;
                    Stream responseStream = response.GetResponseStream();
                    while ((readBytes = responseStream.Read(buffer, 0, bufferSize)) > 0)
                    {
                        stream.Write(buffer, 0, readBytes);
                    }
                }
            }
            finally
            {
                // Closes the last response, or the one that was open when a request, read or write
                // threw.
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        public long GetFileSize(Movie movie, string cookie)
        {
            long size = 0;
            bool progressKnown;
            foreach (string url in movie.Links)
            {
                // A part whose length is not reported comes back as -1 and is added as it is,
                // since progressKnown is not read.
                size += DownloadData.GetFileSize(url, out progressKnown, cookie);
            }
            return size;
        }
    }
}
