// Stand-in for AForge.Video (AForge.NET video library): only the frame event types that
// PackingWindow uses with VideoCaptureDevice.NewFrame.
using System;
using System.Drawing;

namespace AForge.Video
{
    /// <summary>
    /// 새 프레임 이벤트 처리기. Frame은 이벤트가 끝나면 해제되므로 처리기 안에서만 쓴다.
    /// </summary>
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    /// <summary>
    /// 장치에서 받은 프레임 한 장
    /// </summary>
    public class NewFrameEventArgs : EventArgs
    {
        private Bitmap m_frame;

        public NewFrameEventArgs(Bitmap frame)
        {
            m_frame = frame;
        }

        public Bitmap Frame
        {
            get { return m_frame; }
        }
    }
}
