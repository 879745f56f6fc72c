// Stand-in for OpenCvSharp.Extensions.BitmapConverter (the OpenCvSharp4.Extensions package):
// ToBitmap(Mat), which PackingWindow calls for the OpenCV preview, done as a plain pixel copy; plus
// an internal Bitmap-to-Mat copy for the VideoFileWriter stand-in.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using OpenCvSharp;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        /// <summary>
        /// 8-bit Mat (1, 3 or 4 channels, BGR/BGRA order) → Bitmap (24bpp or 32bpp). A gray Mat comes
        /// back as 24bpp.
        /// </summary>
        public static Bitmap ToBitmap(Mat src)
        {
            if (src == null)
                throw new ArgumentNullException("src");

            Mat mat = src;
            bool isOwnMat = false;
            if (src.Type() == MatType.CV_8UC1)
            {
                mat = new Mat();
                Cv2.CvtColor(src, mat, ColorConversionCodes.GRAY2BGR);
                isOwnMat = true;
            }

            try
            {
                PixelFormat pixelFormat;
                if (mat.Type() == MatType.CV_8UC3)
                    pixelFormat = PixelFormat.Format24bppRgb;
                else if (mat.Type() == MatType.CV_8UC4)
                    pixelFormat = PixelFormat.Format32bppArgb;
                else
                    throw new NotSupportedException("Mat type not supported: " + mat.Type().ToString());

                int width = mat.Width;
                int height = mat.Height;
                Bitmap bitmap = new Bitmap(width, height, pixelFormat);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, pixelFormat);
                try
                {
                    int rowBytes = width * mat.Channels();
                    byte[] row = new byte[rowBytes];
                    for (int y = 0; y < height; y++)
                    {
                        Marshal.Copy(mat.Ptr(y), row, 0, rowBytes);
                        Marshal.Copy(row, 0, IntPtr.Add(data.Scan0, y * data.Stride), rowBytes);
                    }
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
                return bitmap;
            }
            finally
            {
                if (isOwnMat)
                    mat.Dispose();
            }
        }

        /// <summary>
        /// Bitmap (any format) → 8-bit 3-channel BGR Mat.
        /// </summary>
        internal static Mat ToMat(Bitmap src)
        {
            Mat mat = new Mat(src.Height, src.Width, MatType.CV_8UC3);
            // LockBits converts to the asked format when the bitmap holds another one.
            BitmapData data = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                int rowBytes = src.Width * 3;
                byte[] row = new byte[rowBytes];
                for (int y = 0; y < src.Height; y++)
                {
                    Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), row, 0, rowBytes);
                    Marshal.Copy(row, 0, mat.Ptr(y), rowBytes);
                }
            }
            finally
            {
                src.UnlockBits(data);
            }
            return mat;
        }
    }
}
