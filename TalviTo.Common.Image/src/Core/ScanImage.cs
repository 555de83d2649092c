using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

namespace TalviTo.Common.Image.Core
{
  /// <summary>
  /// One channel of a scan tile as a native Mat, loaded at its stored bit depth; the Mat is null
  /// when the file is missing.
  /// </summary>
  public class ScanImage : IDisposable
  {
    private string _channel;

    #region Variables
    private bool _disposed = false;
    private Mat _image;
    private Settings _imgSettings;
    private ScanTile _tile;
    private string _imageChannel;
		#endregion Variables
		/// <summary>
		/// Create a scan image object of the correct type
		/// </summary>
		/// <param name="Tile">Tile holding the image file of each channel</param>
		/// <param name="ImageChannel">Channel to load</param>
		/// <param name="ImageSettings">Display settings of the image</param>
		public ScanImage(ScanTile Tile, string ImageChannel, Settings ImageSettings)
    {
      _imgSettings = ImageSettings;
      _channel = ImageChannel;
      _tile = Tile;
      _imageChannel = ImageChannel;
      if(File.Exists((string)Tile[ImageChannel.ToString()]))
      {
        // AnyDepth keeps 16-bit data instead of reducing it to 8 bits.
        _image = CvInvoke.Imread((string)Tile[ImageChannel.ToString()],ImreadModes.AnyDepth);
      }
      else
      {
        _image=null;
      }
    }

    /// <summary>
    /// Takes ownership of the given Mat, which Dispose releases; Tile and ImageChannel stay null
    /// with this constructor.
    /// </summary>
    public ScanImage(Mat Image, string ImageChannel, Settings ImageSettings)
    {
      _imgSettings = ImageSettings;
      _channel = ImageChannel;
      _image = Image;
    }

    #region Dispose
    public void Dispose()
    {
      Dispose(true);
      // This object will be cleaned up by the Dispose method.
      // Therefore, you should call GC.SupressFinalize to
      // take this object off the finalization queue
      // and prevent finalization code for this object
      // from executing a second time.
      GC.SuppressFinalize(this);
    }

    // Dispose(bool disposing) executes in two distinct scenarios.
    // If disposing equals true, the method has been called directly
    // or indirectly by a user's code. Managed and unmanaged resources
    // can be disposed.
    // If disposing equals false, the method has been called by the
    // runtime from inside the finalizer and you should not reference
    // other objects. Only unmanaged resources can be disposed.
    protected virtual void Dispose(bool disposing)
    {
      // Check to see if Dispose has already been called.
      if(!this._disposed)
      {
        // If disposing equals true, dispose all managed
        // and unmanaged resources.
        if(disposing)
        {
					// Dispose managed resources.
					if (_image!=null)
						_image.Dispose();
				}
      }
      _disposed = true;
    }

    // Use C# destructor syntax for finalization code.
    // This destructor will run only if the Dispose method
    // does not get called.
    // It gives your base class the opportunity to finalize.
    // Do not provide destructors in types derived from this class.
    ~ScanImage()
    {
      // Do not re-create Dispose clean-up code here.
      // Calling Dispose(false) is optimal in terms of
      // readability and maintainability.
      Dispose(false);
    }
    #endregion Dispose

    #region Properties
    public Mat Image
    {
      get { return _image; }
    }
    #endregion Properties

    #region Operations / Functions
    /// <summary>
    /// </summary>
    /// <returns></returns>
    public System.Drawing.Bitmap GetBitmap()
    {
      // The 8-bit conversion uses this channel's histogram LUT, so ImageSettings must hold an
      // entry for the channel.
      if(_image!=null)
        return convert16bitTo8bit(_image).ToImage<Gray,byte>().ToBitmap();
      else
        return new System.Drawing.Bitmap(1,1);
    }

    public Mat GetResizedImage(double ScaleBy)
    {
      if (_image != null)
      {
        // Target size is truncated; a scale of 0.5 on 1001 rows gives 500 rows. The result is
        // always single-channel 16-bit.
        Mat Resized = new Mat((int)(_image.Rows * ScaleBy),(int)(_image.Cols * ScaleBy),DepthType.Cv16U,1);
				if (ScaleBy == 1)
				{
					_image.CopyTo(Resized);
				}
				else
				{
					// Lanczos4 preserves detail when shrinking but can overshoot slightly near
					// sharp edges.
					CvInvoke.Resize(_image,Resized,Resized.Size,0,0,Inter.Lanczos4);
				}
				return Resized;
			}
      else
        return new Mat();
    }

		public Mat Get8bitImage()
		{
			if (_image != null)
			{
				if (this.Image.Depth==DepthType.Cv16U)
				{
					return convert16bitTo8bit(_image);
				}
				else if (this.Image.Depth==DepthType.Cv8U)
				{
					Mat newImage = new Mat(_image.Size,DepthType.Cv8U,1);
					_image.CopyTo(newImage);
					return newImage;
				}
				else
				{
					throw new Exception("Invalid image depth");
				}
			}
			else
				return new Mat();
		}

		/// <summary>
		/// Resizes at 16 bits before mapping to 8 bits, so the LUT applies to the interpolated
		/// values.
		/// </summary>
		public System.Drawing.Bitmap GetResizedBitmap(double ScaleBy)
    {
      if (_image != null)
      {
        return convert16bitTo8bit(GetResizedImage(ScaleBy)).ToImage<Gray,byte>().ToBitmap();
      }
      else
        return new System.Drawing.Bitmap(1,1);
    }

    private Mat convert16bitTo8bit(Mat img)
    {
      return _imgSettings.ChannelHistograms[_channel].ApplyLUT(img);
    }
    #endregion Operations / Functions

		public ScanTile Tile
    {
      get { return _tile; }
    }

    public string ImageChannel
    {
      get { return _imageChannel; }
    }

    public Settings ImageSettings
    {
      get { return _imgSettings; }
    }
  }
}
