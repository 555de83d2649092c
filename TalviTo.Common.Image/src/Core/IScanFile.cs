/*
 * Contract for a scan manifest. It gives the base path, scan id, channel names and grid shape, and
 * looks up field-of-view tiles by column and row or by ScanLocation. It also exposes block lists
 * and the background, foreground, dark and overview tiles. TileStitcher reads FirstFovFilename to
 * size its cells and BackgroundTile to compute mean background values.
 */
using System.Collections.Generic;
using System;

namespace TalviTo.Common.Image.Core
{
    public interface IScanFile
    {
        /// <summary>
        /// Returns the dir or Uri string that the manifest is located at.
        /// </summary>
        string BaseDirPath { get; }

        // scan parameters in the manifest
        Guid ScanId { get; }
        IReadOnlyList<string> ImageChannels { get; }
        double ImageSize_um { get; }
        int Rows { get; }
        int Cols { get; }
        int FovCount { get; }

        string FirstFovFilename();
        bool FovExist(int col, int row, out ScanTile scanTile);
        int FovNumber(int col, int row);


        ScanTile this[ScanLocation index] { get; }

        ScanTile GetScanTileAtPoint(ScanLocation index);

        List<ScanLocation> GetBlockListAt(int index);
        int GetBlockCount();
        ScanTile BackgroundTile { get; }
        ScanTile ForegroundTile { get; }
        ScanTile DarkImageTile { get; }
        ScanTile Overview { get; }

        int FovWidth_px { get; }
        int FovHeight_px { get; }
    }
}
