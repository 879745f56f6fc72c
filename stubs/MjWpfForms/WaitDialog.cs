// Stand-in for MjWpfForms.WaitDialog (MjWpfForms library): a "please wait" box shown while the caller
// works on the UI thread; Close() takes it away (closing twice is harmless). Plain WPF window.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MjWpfForms
{
    public class WaitDialog
    {
        private Window m_window;

        public WaitDialog(Window _owner, string _text)
        {
            m_window = new Window()
            {
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false,
                Content = new TextBlock() { Text = _text, Margin = new Thickness(30, 20, 30, 20), FontSize = 14 }
            };
            if (_owner != null && _owner.IsVisible)
            {
                m_window.Owner = _owner;
                m_window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                m_window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            m_window.Show();
            // 호출한 쪽이 UI 스레드에서 바로 일을 하므로, 먼저 그려 둔다.
            m_window.Dispatcher.Invoke(new Action(() => { }), DispatcherPriority.Render);
        }

        public void Close()
        {
            if (m_window == null) return;
            m_window.Close();
            m_window = null;
        }
    }
}
