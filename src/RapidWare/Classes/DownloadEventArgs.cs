/*
 * Carries download progress to event handlers as percent done, a state text and a speed, each
 * filled only by the constructors that take it.
 */
using System;

namespace RapidWare.Classes
{
    public class DownloadEventArgs : EventArgs
    {
        private int percentDone;
        private string state;
        private int speed;

        #region Constructor
        /// <summary>
        /// With this constructor the state stays null.
        /// </summary>
        public DownloadEventArgs(int percentDone, int speed)
        {
            this.percentDone = percentDone;
            this.speed = speed;
        }

        /// <summary>
        /// Percent and speed stay 0 with this constructor, so a handler cannot tell an unset value
        /// from a real zero.
        /// </summary>
        public DownloadEventArgs( string state )
        {
            this.state = state;
        }

        public DownloadEventArgs( int percentDone, string state )
        {
            this.percentDone = percentDone;
            this.state = state;
        }
        #endregion 

        public int PercentDone
        {
            get { return percentDone; }
        }

        public string DownloadState
        {
            get { return state; }
        }

        public int Speed
        {
            get { return speed; }
        }
    }
}
