// Stand-in for Accord.Video.FFMPEG (Accord.NET FFmpeg video writer): only VideoFileWriter and
// VideoCodec.MPEG4 as PackingWindow uses them. The frames go on to OpenCvSharp's VideoWriter with
// the MP4V codec; OpenCV's writer takes no bit rate, so the bitRate argument is not applied.
using System;
using System.Drawing;
using System.IO;
using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace Accord.Video.FFMPEG
{
    public enum VideoCodec
    {
        MPEG4
    }

    public class VideoFileWriter : IDisposable
    {
        private VideoWriter m_writer;
        private int m_width;
        private int m_height;

        public bool IsOpen
        {
            get { return m_writer != null; }
        }

        public void Open(string fileName, int width, int height, int frameRate, VideoCodec codec, int bitRate)
        {
            Close();

            VideoWriter writer = new VideoWriter(fileName, FourCC.MP4V, frameRate, new OpenCvSharp.Size(width, height), true);
            if (!writer.IsOpened())
            {
                writer.Dispose();
                throw new IOException("Cannot open the video file: " + fileName);
            }

            m_writer = writer;
            m_width = width;
            m_height = height;
        }

        /// <summary>
        /// The frame must have the size given to Open.
        /// </summary>
        public void WriteVideoFrame(Bitmap frame)
        {
            if (m_writer == null)
                throw new IOException("The video file is not open.");
            if (frame.Width != m_width || frame.Height != m_height)
                throw new ArgumentException("The frame size must be the video size given to Open.");

            using (Mat mat = BitmapConverter.ToMat(frame))
            {
                m_writer.Write(mat);
            }
        }

        public void Close()
        {
            if (m_writer != null)
            {
                m_writer.Release();
                m_writer.Dispose();
                m_writer = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
