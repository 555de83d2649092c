/*
 * Looks up an installed GDI+ image encoder by exact MIME type string, such as "image/jpeg",
 * returning the first match or null when none matches.
 */
using System;

using System.Drawing.Imaging;

namespace TalviTo.Common.Image.Core
{
    public static class ImageFileEncoders
    {
        public static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();

            for (int i = 0; i < encoders.Length; ++i)
            {
                if (encoders[i].MimeType == mimeType)
                {
                    return encoders[i];
                }
            }
            return null;
        }
    }
}
