namespace RapidWare.Classes
{
    /// <summary>
    /// Individual download object.
    /// </summary>
    public class Download
    {
        #region Constructor
        /// <summary>
        /// Create a Download-Object
        /// </summary>
        /// <param name="url">The URL that is downloaded</param>
        public Download(string url)
        {
            Canceled = false;
            Retry = false;
            Url = url;
            // The name is the text after the last '/', so a URL ending in '/' gives an empty name,
            // and any query string stays in the name.
            this.Name = getFilename(url);
            // Speed is not set and starts at 0.
            this.Progress = 0;
        }
        #endregion

        #region Properties  
        /// <summary>
        /// Name of the download
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or set the URL of the file to be downloaded
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Progress of the download
        /// </summary>
        public int Progress { get; set; }

        /// <summary>
        /// Rate of download
        /// </summary>
        public int Speed { get; set; }
        #endregion

        #region Public bool properties for customizing

        /// <summary>
        /// True if the download should be canceled.
        /// </summary>
        public bool Canceled { get; set; }

        /// <summary>
        /// True if the download should be retried.
        /// </summary>
        public bool Retry { get; set; }
        #endregion

        /// <summary>
        /// Grab the filname from an url
        /// </summary>
        public static string getFilename(string url)
        {
            //Get filename.ext from url
            string[] sArr = url.Split('/');

            // Split always returns at least one element, so the last index is always valid. A null
            // url throws before this line.
            return sArr[sArr.Length - 1];
        }
    }
}
