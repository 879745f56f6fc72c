// Stand-in for AForge.Video.DirectShow (AForge.NET DirectShow capture): only the members that
// PackingWindow and PackingSetUpWindow use. The device list comes from the Windows DirectShow
// device enumerator; on a machine without a camera (or without DirectShow, e.g. Linux) it is empty,
// so the callers' own "no camera installed" branch runs. Frames are captured through OpenCvSharp's
// VideoCapture (DirectShow backend), whose device index follows the same enumeration order.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using AForge.Video;
using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace AForge.Video.DirectShow
{
    /// <summary>
    /// DirectShow 필터 분류
    /// </summary>
    public static class FilterCategory
    {
        /// <summary>CLSID_VideoInputDeviceCategory</summary>
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }

    /// <summary>
    /// 장치 한 개 (표시 이름과 모니커 문자열)
    /// </summary>
    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; private set; }
        public string MonikerString { get; private set; }
    }

    /// <summary>
    /// 분류에 속한 장치 목록 (열거 순서 그대로)
    /// </summary>
    public class FilterInfoCollection : ReadOnlyCollection<FilterInfo>
    {
        public FilterInfoCollection(Guid category)
            : base(DeviceEnumerator.GetDevices(category))
        {
        }
    }

    /// <summary>
    /// 장치가 알려준 프레임 크기와 초당 프레임
    /// </summary>
    public class VideoCapabilities
    {
        internal VideoCapabilities(System.Drawing.Size frameSize, int maximumFrameRate)
        {
            FrameSize = frameSize;
            MaximumFrameRate = maximumFrameRate;
        }

        public System.Drawing.Size FrameSize { get; private set; }
        public int MaximumFrameRate { get; private set; }
    }

    /// <summary>
    /// 카메라 한 대. Start()로 열고 캡처 스레드에서 프레임마다 NewFrame을 올린다.
    /// </summary>
    public class VideoCaptureDevice
    {
        private readonly string m_deviceMoniker;
        private VideoCapture m_capture;
        private Thread m_thread;
        private volatile bool m_stopRequested;
        private VideoCapabilities[] m_capabilities = new VideoCapabilities[0];

        public event NewFrameEventHandler NewFrame;

        public VideoCaptureDevice(string deviceMoniker)
        {
            m_deviceMoniker = deviceMoniker;
        }

        /// <summary>
        /// The size and rate of the opened device; empty until Start has opened it (the callers read
        /// it only while the camera runs).
        /// </summary>
        public VideoCapabilities[] VideoCapabilities
        {
            get { return m_capabilities; }
        }

        public bool IsRunning
        {
            get
            {
                Thread thread = m_thread;
                return thread != null && thread.IsAlive;
            }
        }

        /// <summary>
        /// Opens the device here (so VideoCapabilities is known on return) and starts the capture
        /// thread. A device that cannot be opened gives no frames and IsRunning stays false.
        /// </summary>
        public void Start()
        {
            if (IsRunning)
                return;

            int index = DeviceEnumerator.IndexOf(m_deviceMoniker);
            if (index < 0)
                return;

            try
            {
                m_capture = new VideoCapture(index, VideoCaptureAPIs.DSHOW);
                if (!m_capture.IsOpened())
                {
                    m_capture.Dispose();
                    m_capture = null;
                    return;
                }
            }
            catch (Exception)
            {
                // 장치를 열 수 없음 (드라이버 또는 OpenCV 런타임 없음)
                m_capture = null;
                return;
            }

            int fps = (int)Math.Round(m_capture.Fps);
            if (fps <= 0)
                fps = 30;
            m_capabilities = new VideoCapabilities[]
            {
                new VideoCapabilities(new System.Drawing.Size(m_capture.FrameWidth, m_capture.FrameHeight), fps)
            };

            m_stopRequested = false;
            m_thread = new Thread(CaptureLoop);
            m_thread.IsBackground = true;
            m_thread.Name = "VideoCaptureDevice";
            m_thread.Start();
        }

        public void SignalToStop()
        {
            m_stopRequested = true;
        }

        /// <summary>
        /// Blocks until the capture thread has ended. A NewFrame handler that waits on the calling
        /// thread (e.g. Dispatcher.Invoke) while this runs on that thread cannot finish.
        /// </summary>
        public void WaitForStop()
        {
            Thread thread = m_thread;
            if (thread != null)
            {
                m_stopRequested = true;
                thread.Join();
                m_thread = null;
            }
        }

        private void CaptureLoop()
        {
            using (Mat mat = new Mat())
            {
                try
                {
                    while (!m_stopRequested)
                    {
                        if (!m_capture.Read(mat) || mat.Empty())
                        {
                            Thread.Sleep(10);
                            continue;
                        }

                        // 프레임은 이벤트 처리가 끝나면 해제한다
                        using (Bitmap frame = BitmapConverter.ToBitmap(mat))
                        {
                            NewFrameEventHandler handler = NewFrame;
                            if (handler != null && !m_stopRequested)
                                handler(this, new NewFrameEventArgs(frame));
                        }
                    }
                }
                finally
                {
                    m_capture.Release();
                    m_capture.Dispose();
                    m_capture = null;
                }
            }
        }
    }

    /// <summary>
    /// DirectShow system device enumerator (COM), Windows only.
    /// </summary>
    internal static class DeviceEnumerator
    {
        private static readonly Guid CLSID_SystemDeviceEnum = new Guid("62BE5D10-60EB-11d0-BD3B-00A0C911CE86");

        [ComImport, Guid("29840822-5B84-11D0-BD3B-00A0C911CE86"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ICreateDevEnum
        {
            [PreserveSig]
            int CreateClassEnumerator([In] ref Guid type, [Out] out IEnumMoniker enumMoniker, [In] int flags);
        }

        [ComImport, Guid("55272A00-42CB-11CE-8135-00AA004BB851"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IPropertyBag
        {
            [PreserveSig]
            int Read([In, MarshalAs(UnmanagedType.LPWStr)] string propertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object value, [In] IntPtr errorLog);

            [PreserveSig]
            int Write([In, MarshalAs(UnmanagedType.LPWStr)] string propertyName, [In, MarshalAs(UnmanagedType.Struct)] ref object value);
        }

        [DllImport("ole32.dll")]
        private static extern int CreateBindCtx(int reserved, out IBindCtx bindCtx);

        internal static List<FilterInfo> GetDevices(Guid category)
        {
            List<FilterInfo> list = new List<FilterInfo>();
            if (!OperatingSystem.IsWindows())
                return list;

            object enumObject = null;
            IEnumMoniker enumMoniker = null;
            try
            {
                Type type = Type.GetTypeFromCLSID(CLSID_SystemDeviceEnum);
                if (type == null)
                    return list;
                enumObject = Activator.CreateInstance(type);
                ICreateDevEnum devEnum = (ICreateDevEnum)enumObject;

                // S_FALSE (1) with no enumerator: the category is empty
                if (devEnum.CreateClassEnumerator(ref category, out enumMoniker, 0) != 0 || enumMoniker == null)
                    return list;

                IMoniker[] monikers = new IMoniker[1];
                while (enumMoniker.Next(1, monikers, IntPtr.Zero) == 0 && monikers[0] != null)
                {
                    IMoniker moniker = monikers[0];
                    try
                    {
                        list.Add(new FilterInfo(GetFriendlyName(moniker), GetDisplayName(moniker)));
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(moniker);
                        monikers[0] = null;
                    }
                }
            }
            catch (Exception)
            {
                // DirectShow를 쓸 수 없으면 장치 없음으로 본다
            }
            finally
            {
                if (enumMoniker != null)
                    Marshal.ReleaseComObject(enumMoniker);
                if (enumObject != null)
                    Marshal.ReleaseComObject(enumObject);
            }
            return list;
        }

        internal static int IndexOf(string monikerString)
        {
            List<FilterInfo> list = GetDevices(FilterCategory.VideoInputDevice);
            return list.FindIndex(f => f.MonikerString == monikerString);
        }

        private static string GetDisplayName(IMoniker moniker)
        {
            IBindCtx bindCtx = null;
            try
            {
                if (CreateBindCtx(0, out bindCtx) != 0)
                    return string.Empty;
                string name;
                moniker.GetDisplayName(bindCtx, null, out name);
                return name ?? string.Empty;
            }
            finally
            {
                if (bindCtx != null)
                    Marshal.ReleaseComObject(bindCtx);
            }
        }

        private static string GetFriendlyName(IMoniker moniker)
        {
            object bagObject = null;
            try
            {
                Guid bagId = typeof(IPropertyBag).GUID;
                moniker.BindToStorage(null, null, ref bagId, out bagObject);
                IPropertyBag bag = (IPropertyBag)bagObject;
                object value = string.Empty;
                if (bag.Read("FriendlyName", ref value, IntPtr.Zero) != 0)
                    return string.Empty;
                return value as string ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
            finally
            {
                if (bagObject != null)
                    Marshal.ReleaseComObject(bagObject);
            }
        }
    }
}
