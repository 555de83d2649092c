using System.Collections.Generic;
using System.Linq;

using Emgu.CV;
using Emgu.CV.Structure;

using System.Numerics;

namespace TalviTo.Common.Image.Core
{
    using TalviTo.Common.Image.Data.Enums;
    /// <summary>
    /// Class to manage Image Metrics, it handle a collection of ChannelMetrics by Channel
    /// </summary>
    public class ImageMetrics
    {
        Dictionary<Channel,ChannelMetrics> _channelMetrics;
        /// <summary>
        /// Default and empty constructor
        /// </summary>
        /// <param name="ImageChannels"></param>
        public ImageMetrics(List<Channel> ImageChannels)
        {
            // One empty ChannelMetrics per channel. A duplicate channel in the list throws from
            // Dictionary.Add.
            _channelMetrics = new Dictionary<Channel, ChannelMetrics>();
            foreach(var channel in ImageChannels)
            {
                _channelMetrics.Add(channel, new ChannelMetrics());
            }
        }
        /// <summary>
        /// Property to get list of channels included on _channelMetrics list
        /// </summary>
        public List<Channel> ImageChannels
        {
            get
            {
                // A fresh list copy of the keys. Dictionary order is not guaranteed to match the
                // constructor's list.
                return _channelMetrics.Keys.ToList();
            }
        }
        /// <summary>
        /// Get Channel Metric instance for a given channel
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ChannelMetrics this[Channel index]
        {
            get
            {
                // Throws KeyNotFoundException for a channel that was not passed to the
                // constructor.
                return _channelMetrics[index];
            }
        }
        /// <summary>
        /// Property to get or set _channelMetrics collection, 
        /// </summary>
        public Dictionary<Channel, ChannelMetrics> ChannelMetrics
        {
            set
            {
                // Replacing the dictionary also changes ImageChannels and the indexer.
                _channelMetrics = value;
            }
            get
            {
                return _channelMetrics;
            }
        }
    }
}
