// Stand-in for MjWpfForms.ProgressDialog (MjWpfForms library): a progress bar window for a loop that
// runs on the UI thread (Show with the maximum, Increase once per step, Close). Plain WPF window.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MjWpfForms
{
    public class ProgressDialog
    {
        private Window m_window;
        private ProgressBar m_bar;
        private TextBlock m_text;

        public void Show(Window _owner, string _caption, double _maximum)
        {
            Close();
            m_bar = new ProgressBar() { Minimum = 0, Maximum = _maximum > 0 ? _maximum : 1, Value = 0, Height = 20, Width = 320 };
            m_text = new TextBlock() { HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 6, 0, 0) };
            StackPanel panel = new StackPanel() { Margin = new Thickness(16) };
            panel.Children.Add(m_bar);
            panel.Children.Add(m_text);
            m_window = new Window()
            {
                Title = _caption,
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false,
                Content = panel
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
            UpdateText();
            m_window.Show();
            Refresh();
        }

        /// <summary>한 단계 나아간다.</summary>
        public void Increase()
        {
            if (m_window == null) return;
            m_bar.Value = Math.Min(m_bar.Value + 1, m_bar.Maximum);
            UpdateText();
            Refresh();
        }

        public void Close()
        {
            if (m_window == null) return;
            m_window.Close();
            m_window = null;
        }

        private void UpdateText()
        {
            m_text.Text = string.Format("{0} / {1}", m_bar.Value, m_bar.Maximum);
        }

        private void Refresh()
        {
            // 반복문이 UI 스레드를 잡고 있으므로 바뀐 값을 그리게 한다.
            m_window.Dispatcher.Invoke(new Action(() => { }), DispatcherPriority.Render);
        }
    }
}
