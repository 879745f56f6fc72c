// Stand-in for MjWpfForms.FloatMsg (MjWpfForms library): a short message that floats over its owner
// (or the screen centre) and closes itself after a while. Plain WPF window.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace MjWpfForms
{
    public static class FloatMsg
    {
        private const int DEFAULT_MS = 1500;

        public static void Show(string _msg, FrameworkElement _owner)
        {
            Show(_msg, _owner, false, DEFAULT_MS);
        }

        public static void Show(string _msg, bool _isWarning, int _milliseconds)
        {
            Show(_msg, null, _isWarning, _milliseconds);
        }

        /// <summary>_isWarning 이면 붉은 바탕으로 보인다. _milliseconds 뒤에 저절로 닫힌다.</summary>
        public static void Show(string _msg, FrameworkElement _owner, bool _isWarning, int _milliseconds)
        {
            Window ownerWin = _owner as Window ?? (_owner != null ? Window.GetWindow(_owner) : null);
            if (ownerWin == null && Application.Current != null) ownerWin = Application.Current.MainWindow;

            Window win = new Window()
            {
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false,
                ShowActivated = false,
                Topmost = true,
                Background = _isWarning ? Brushes.MistyRose : Brushes.LightYellow,
                BorderBrush = Brushes.Gray,
                BorderThickness = new Thickness(1),
                Content = new TextBlock() { Text = _msg, Margin = new Thickness(20, 12, 20, 12), FontSize = 14 }
            };
            if (ownerWin != null && ownerWin.IsVisible)
            {
                win.Owner = ownerWin;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            win.MouseDown += (s, e) => win.Close();
            win.Show();

            DispatcherTimer timer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(_milliseconds > 0 ? _milliseconds : DEFAULT_MS) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                win.Close();
            };
            timer.Start();
        }
    }
}
