using System.IO;
using System.Xml.Serialization;

namespace RapidWare.Classes
{
    /// <summary>
    /// Writes and reads .rapid files, which hold a RapidFile as XML.
    /// </summary>
    public class ImportExportManager
    {
        private XmlSerializer serializer = new XmlSerializer(typeof(RapidFile));

        /// <summary>
        /// Writes folder/Name.rapid, in the current directory for an empty folder.
        /// </summary>
        public bool Export(RapidFile file, string folder)
        {
            try
            {
                string path = Path.Combine(folder, file.Name + ".rapid");
                using (FileStream stream = new FileStream(path, FileMode.Create))
                {
                    serializer.Serialize(stream, file);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public RapidFile Import(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return (RapidFile)serializer.Deserialize(stream);
            }
        }
    }
}
