// Stand-in for Emgu.CV, written from the callers in parts 006, 008 and 009: VectorOfMat (a list of Mat
// headers that share the pixels of the Mats put in) and the Features2D namespace the callers import.
namespace Emgu.CV.Util
{
    public class VectorOfMat : IInputArrayOfArrays, IOutputArray, IDisposable
    {
        private readonly List<Mat> _mats = new List<Mat>();

        public VectorOfMat()
        {
        }

        /// <summary>A vector of <paramref name="size"/> empty Mats.</summary>
        public VectorOfMat(int size)
        {
            for (int i = 0; i < size; i++)
                _mats.Add(new Mat());
        }

        public VectorOfMat(params Mat[] values)
        {
            foreach (var mat in values)
                Push(mat);
        }

        public int Size => _mats.Count;

        public Mat this[int index] => _mats[index];

        /// <summary>Adds a header of <paramref name="value"/>: no pixels are copied.</summary>
        public void Push(Mat value)
        {
            _mats.Add(value.Header());
        }

        /// <summary>Replaces the contents with the given Mats, which the vector then owns.</summary>
        internal void Reset(IEnumerable<Mat> mats)
        {
            Clear();
            _mats.AddRange(mats);
        }

        private void Clear()
        {
            foreach (var mat in _mats)
                mat.Dispose();
            _mats.Clear();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}

namespace Emgu.CV.Features2D
{
    /// <summary>Only here because the callers import the namespace; nothing of it is called.</summary>
    public static class Features2DToolbox
    {
    }
}
