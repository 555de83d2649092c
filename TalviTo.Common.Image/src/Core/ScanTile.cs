/*
 * Maps each channel name to the full path of that channel's TIFF image for one scan tile. Three
 * constructors build the paths from a base directory, a scan name and per-channel numbers: one for
 * a stage position, one for a foreground or background image, and one for a dark image. Callers
 * list the channels through ImageChannels and fetch a path through the indexer. FovNumber is set
 * only by the stage-position constructor.
 */
namespace TalviTo.Common.Image.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using TalviTo.Common.Image.Data;


    public class ScanTile
    {
        /// <summary>
        /// Fields are scan name, channel number, stage position; e.g. scan "A", channel 2, position
        /// 5 gives "A_w2_s5_t1.tif".
        /// </summary>
        private static readonly string FileNameFormat = "{0}_w{1}_s{2}_t1.tif";

        /// <summary>
        /// Fields are scan name, kind label ("BG", "FG" or "Dark"), channel number; e.g.
        /// "A_BG_w2.tif".
        /// </summary>
        private static readonly string AuxNameFormat = "{0}_{1}_w{2}.tif";

        /// <summary>
        /// Key is the channel name from ChannelNumbers; value is the combined directory and file
        /// name.
        /// </summary>
        private Dictionary<string, string> _channelImages;

        /// <summary>
        /// Stays 0 for foreground, background and dark tiles, whose constructors never assign it.
        /// </summary>
        private int _fovNumber;


        /// <summary>
        /// Normal constructor.
        /// </summary>
        public ScanTile(string BaseDirPath, string ScanName, int StagePosition, Dictionary<string, int> ChannelNumbers)
        {
            _fovNumber = StagePosition;

            _channelImages = new Dictionary<string, string>();

            foreach(var chan in ChannelNumbers)
            {
                _channelImages.Add(chan.Key, constructImageFileName(BaseDirPath, ScanName, StagePosition, chan.Value));                
            }
        }

        /// <summary>
        /// Foreground or Background constructor.
        /// </summary>
        public ScanTile(string BaseDirPath, string ScanName, bool isBG, Dictionary<string, int> ChannelNumbers)
        {
            _channelImages = new Dictionary<string, string>();

            foreach (var chan in ChannelNumbers)
            {
                // isBG false selects the "FG" label, so this constructor never builds a dark name.
                _channelImages.Add(chan.Key, constructAuxImageName(BaseDirPath, ScanName, isBG, chan.Value));
            }
        }



        /// <summary>
        /// Dark constructor.
        /// </summary>
        public ScanTile(string BaseDirPath, string ScanName, Dictionary<string, int> ChannelNumbers)
        {
            _channelImages = new Dictionary<string, string>();

            foreach (var chan in ChannelNumbers)
            {
                _channelImages.Add(chan.Key, constructDarkImageName(BaseDirPath, ScanName, chan.Value));
            }
        }

        public List<string> ImageChannels
        {
            // Builds a new list on every call, so changing it leaves the tile unchanged.
            get { return _channelImages.Keys.ToList(); }
        }

        public string this[string index]
        {
            get
            {
               // Throws KeyNotFoundException for a channel name the tile was not built with.
               return _channelImages[index];
            }
        }
       

        public int FovNumber
        {
            get 
            {
                return _fovNumber;
            }
        }


        private string constructImageFileName(string baseDirPath, string scanName, int stagePosition, int channelNumber)
        {            
            return Path.Combine(baseDirPath, String.Format(FileNameFormat, scanName, channelNumber, stagePosition));
        }

        private string constructAuxImageName(string baseDirPath, string scanName, bool isBG, int channelNumber)
        {
            if (isBG)
            {
                return Path.Combine(baseDirPath, String.Format(AuxNameFormat, scanName, "BG", channelNumber));
            }

            return Path.Combine(baseDirPath, String.Format(AuxNameFormat, scanName, "FG", channelNumber));
        }

        private string constructDarkImageName(string baseDirPath, string scanName, int  channelNumber)
        {
            return Path.Combine(baseDirPath, String.Format(AuxNameFormat, scanName, "Dark", channelNumber));
        }
    }
}
