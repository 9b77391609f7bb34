using System;

namespace RapidWare.Classes
{
    /// <summary>
    /// Each constructor sets only some fields. Unset ones stay 0 or null; the state-only
    /// constructor leaves PercentDone and Speed at 0.
    /// </summary>
    public class DownloadEventArgs : EventArgs
    {
        private int p;
        private string s;
        private int speed;

        #region Constructor
        public DownloadEventArgs(int percentDone, int speed)
        {
            p = percentDone;
            this.speed = speed;
        }

        public DownloadEventArgs( string state )
        {
            this.s = state;
        }

        public DownloadEventArgs( int percentDone, string state )
        {
            p = percentDone;
            this.s = state;
        }
        #endregion 

        public int PercentDone
        {
            get { return p; }
        }

        public string DownloadState
        {
            get { return s; }
        }

        public int Speed
        {
            get { return speed; }
        }
    }
}
