/*
 * Owns a native rennedex.Grid, which is loaded from a file or copied from another AlignmentGrid,
 * and releases it on Dispose. Every conversion to rennedex.Grid yields a fresh native copy, so the
 * receiver owns that copy and this wrapper keeps its own.
 */
using System;
using TalviTo.Common.Image;

namespace TalviTo.Common.Image.Alignment
{
    public class AlignmentGrid : IDisposable
    {
        private bool _disposed = false;

        private rennedex.Grid _grid;
        public AlignmentGrid(AlignmentGrid grid)
        {
            _grid = new rennedex.Grid(grid._grid);
        }

        public AlignmentGrid(string filename)
        {
            _grid = new rennedex.Grid(filename);
        }

        public static implicit operator rennedex.Grid(AlignmentGrid grid)
        {
            return new rennedex.Grid(grid._grid);
        }
        
        // IDisposable
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Later Dispose calls do nothing. Errors from the native Dispose are ignored,
                    // and the field is set to null regardless.
                    _disposed = true;
                    if (_grid != null)
                    {
                        try
                        {
                            _grid.Dispose();
                        }
                        catch (Exception) { }
                        finally
                        {
                            _grid = null;
                        }
                    }
                }
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
