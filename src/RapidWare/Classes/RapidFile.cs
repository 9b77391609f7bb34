using System.Collections.Generic;

namespace RapidWare.Classes
{
    /// <summary>
    /// A named list of links with its archive password and notes, as kept in a .rapid file.
    /// </summary>
    public class RapidFile
    {
        public RapidFile()
        {
        }

        public RapidFile(string name, List<string> links, string password, string notes)
        {
            Name = name;
            Links = links;
            Password = password;
            Notes = notes;
        }

        public string Name { get; set; }
        public List<string> Links { get; set; }
        public string Password { get; set; }
        public string Notes { get; set; }
    }
}
