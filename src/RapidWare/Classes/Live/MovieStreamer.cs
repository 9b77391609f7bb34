/*
 * Picks a streamer for a movie by its type: single file, RAR or HJSplit. Each call creates a new
 * streamer and passes the stream, movie and cookie straight through. StreamMovie writes nothing
 * for any other type, and GetFileSize returns 0 for it.
 */
using System.Web;
using System.IO;
using System;

namespace RapidWare.Classes.Live
{
    public class MovieStreamer
    {
        public void StreamMovie(System.IO.Stream stream, Movie movie, string cookie)
        {
            if (movie.Type == MovieType.SINGLE)
            {
                SingleMovieStreamer singleMovieStreamer = new SingleMovieStreamer();
                singleMovieStreamer.StreamMovie(stream, movie, cookie);
            }
            else if (movie.Type == MovieType.RAR)
            {
                RarMovieStreamer rarMovieStreamer = new RarMovieStreamer();
                rarMovieStreamer.StreamMovie(stream, movie, cookie);
            }
            else if (movie.Type == MovieType.HJSPLIT)
            {
                HJSplitMovieStreamer hJSplitMovieStreamer = new HJSplitMovieStreamer();
                hJSplitMovieStreamer.StreamMovie(stream, movie, cookie);
            }
        }

        public long GetFileSize(Movie movie, string cookie)
        {
            if (movie.Type == MovieType.SINGLE)
            {
                SingleMovieStreamer singleMovieStreamer = new SingleMovieStreamer();
                return singleMovieStreamer.GetFileSize(movie, cookie);
            }
            else if (movie.Type == MovieType.RAR)
            {
                RarMovieStreamer rarMovieStreamer = new RarMovieStreamer();
                return rarMovieStreamer.GetFileSize(movie, cookie);
            }
            else if (movie.Type == MovieType.HJSPLIT)
            {
                HJSplitMovieStreamer hJSplitMovieStreamer = new HJSplitMovieStreamer();
                return hJSplitMovieStreamer.GetFileSize(movie, cookie);
            }
            // Reached only when the type matches none of the three cases, so callers get 0 instead
            // of an exception.
            return 0;
        }
    }
}
