using System.Collections.Generic;

namespace RapidWare.Classes.Live
{
    /// <summary>
    /// The links of one movie, how they are split, and the byte range asked for (both bounds
    /// inclusive; 0 and 0 for the whole file).
    /// </summary>
    public class Movie
    {
        public Movie(List<string> links, MovieType type, long range)
        {
            Links = links;
            Type = type;
            Range = range;
        }

        public List<string> Links { get; set; }
        public MovieType Type { get; set; }
        public long Range { get; set; }
        public long RangeEnd { get; set; }
    }
}
