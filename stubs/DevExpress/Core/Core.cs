// Stand-in for DevExpress.Xpf.Core (DevExpress WPF suite): splash screen, theme name, tab cache mode.
// Plain WPF: the splash runs in its own window on its own UI thread; themes are not applied.
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace DevExpress.Xpf.Core
{
    /// <summary>시작 화면. 별도 UI 스레드의 테두리 없는 창에 T를 보여준다.</summary>
    public static class DXSplashScreen
    {
        private static Window m_window;
        private static Dispatcher m_dispatcher;

        public static bool IsActive { get; private set; }

        public static void Show<T>(WindowStartupLocation _startupLocation) where T : new()
        {
            if (IsActive) return;
            IsActive = true;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    object content = new T();
                    Window win = content as Window;
                    if (win == null)
                    {
                        win = new Window();
                        win.Content = content;
                        win.WindowStyle = WindowStyle.None;
                        win.ResizeMode = ResizeMode.NoResize;
                        win.SizeToContent = SizeToContent.WidthAndHeight;
                        win.ShowInTaskbar = false;
                        win.Topmost = true;
                    }
                    win.WindowStartupLocation = _startupLocation;
                    m_window = win;
                    m_dispatcher = Dispatcher.CurrentDispatcher;
                    win.Show();
                }
                catch (Exception)
                {
                    // 시작 화면을 못 띄워도 프로그램은 계속한다.
                    IsActive = false;
                    return;
                }
                finally
                {
                    shown.Set();
                }
                Dispatcher.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            shown.WaitOne();
        }

        public static void Close()
        {
            if (!IsActive) return;
            IsActive = false;
            Dispatcher dispatcher = m_dispatcher;
            Window win = m_window;
            m_dispatcher = null;
            m_window = null;
            if (dispatcher == null) return;
            dispatcher.BeginInvoke(new Action(() =>
            {
                if (win != null) win.Close();
                dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
            }));
        }
    }

    /// <summary>컨트롤의 테마 이름. 값만 보관한다 (테마는 적용하지 않음).</summary>
    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeNameProperty =
            DependencyProperty.RegisterAttached("ThemeName", typeof(string), typeof(ThemeManager), new PropertyMetadata(null));

        /// <summary>
        /// This stub only stores the name on the element. In DevExpress, setting ThemeName restyles
        /// the element and the elements below it with that theme.
        /// </summary>
        public static void SetThemeName(DependencyObject _obj, string _themeName)
        {
            _obj.SetValue(ThemeNameProperty, _themeName);
        }
    }

    /// <summary>
    /// This stub has only CacheAllTabs. The DevExpress enum also has other modes, such as None.
    /// </summary>
    public enum TabContentCacheMode
    {
        CacheAllTabs
    }
}
