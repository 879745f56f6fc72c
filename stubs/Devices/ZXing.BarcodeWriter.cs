// Stand-in for ZXing.BarcodeWriter (the System.Drawing Bitmap writer that ZXing.Net ships only for
// .NET Framework): a BarcodeWriter<Bitmap> whose renderer copies the encoded BitMatrix into a black
// and white Bitmap. ZXing.Net 0.16.11 for .NET 8+ has only the generic BarcodeWriter<T>, so the
// non-generic name does not clash. PackingWindow uses Format, Options and Write(string).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriter<Bitmap>
    {
        public BarcodeWriter()
        {
            Renderer = new BitmapMatrixRenderer();
        }

        /// <summary>
        /// BitMatrix → Bitmap: one pixel per module cell, set cells black, the rest white.
        /// </summary>
        private class BitmapMatrixRenderer : IBarcodeRenderer<Bitmap>
        {
            public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content)
            {
                return Render(matrix, format, content, null);
            }

            public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
            {
                int width = matrix.Width;
                int height = matrix.Height;
                Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                try
                {
                    byte[] row = new byte[width * 3];
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            byte value = matrix[x, y] ? (byte)0 : (byte)255;
                            row[x * 3] = value;
                            row[x * 3 + 1] = value;
                            row[x * 3 + 2] = value;
                        }
                        Marshal.Copy(row, 0, IntPtr.Add(data.Scan0, y * data.Stride), row.Length);
                    }
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
                return bitmap;
            }
        }
    }
}
