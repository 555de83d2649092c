using System;

namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// Event class to handle PyramidalMerge progress
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor to build event class for progress report with chaneel, tiles and total counts
        /// </summary>
        /// <param name="Channel"></param>
        /// <param name="TilesWritten"></param>
        /// <param name="TotalTiles"></param>
        public ProgressEventArgs(string Channel, int TilesWritten, int TotalTiles)
        {
            // Progress is TilesWritten out of TotalTiles for the named channel. Message stays null
            // with this overload.
            this.Channel = Channel;
            this.TilesWritten = TilesWritten;
            this.TotalTiles = TotalTiles;
        }
        /// <summary>
        /// Constructor to build event class for progress report with chaneel, tiles, total counts and message
        /// </summary>
        /// <param name="Channel"></param>
        /// <param name="TilesWritten"></param>
        /// <param name="TotalTiles"></param>
        /// <param name="Message"></param>
        public ProgressEventArgs(string Channel, int TilesWritten, int TotalTiles, string Message) : this(Channel, TilesWritten, TotalTiles)
        {
            this.Message = Message;
        }
        /// <summary>
        /// Property to get or set Channel being processed
        /// </summary>
        public string Channel
        {
            get;
            set;
        }
        /// <summary>
        /// Property to get or set Number of processed tiles 
        /// </summary>
        public int TilesWritten
        {
            get;
            set;
        }
        /// <summary>
        /// Property to get or set total number of tiles to be processed
        /// </summary>
        public int TotalTiles
        {
            get;
            set;
        }
        /// <summary>
        /// Property to get or set event message
        /// </summary>
        public string Message
        {
            get;
            set;
        }
    }
}
