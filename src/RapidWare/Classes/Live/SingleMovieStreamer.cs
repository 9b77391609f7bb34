using System;
using System.IO;
using System.Net;
using RapidWare.Classes;

namespace RapidWare.Classes.Live
{
    public class SingleMovieStreamer
    {
        public void StreamMovie(Stream stream, Movie movie, string cookie)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;

            try
            {
                // Only the first link is used, so a movie split into several links yields just its
                // first part.
                request = DownloadData.GetRequest(movie.Links[0], cookie);
                // A range is sent only when either bound is nonzero; 0 and 0 fetch the whole file.
                // Both bounds are inclusive, so 100 and 199 ask for 100 bytes; an end of 0 asks
                // for the rest of the file.
                if(movie.Range != 0 || movie.RangeEnd != 0)
                {
                    if (movie.RangeEnd == 0) request.AddRange(movie.Range);
                    else request.AddRange(movie.Range, movie.RangeEnd);
                }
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
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// Size of the first link only, or -1 when the server sends no length.
        /// </summary>
        public long GetFileSize(Movie movie, string cookie)
        {
            bool progressKnown;
            return DownloadData.GetFileSize(movie.Links[0], out progressKnown, cookie);
        }
    }
}
