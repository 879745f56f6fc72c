// Stand-in for MjLib.InputBox, the vendor's input dialog (see README).
// A small WPF Window built in code: a prompt, a text box, OK and Cancel.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace MjLib
{
    public static class InputBox
    {
        /// <summary>
        /// 숫자 입력. 확인이면 입력한 수, 취소(또는 닫기)면 null.
        /// </summary>
        public static double? ShowNumeric(Window _owner, string _prompt, double _defaultValue, string _caption)
        {
            Window win = new Window();
            win.Title = _caption ?? string.Empty;
            win.SizeToContent = SizeToContent.WidthAndHeight;
            win.ResizeMode = ResizeMode.NoResize;
            win.ShowInTaskbar = false;
            if (_owner != null)
            {
                win.Owner = _owner;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(12);

            TextBlock label = new TextBlock();
            label.Text = _prompt ?? string.Empty;
            label.TextWrapping = TextWrapping.Wrap;
            label.MaxWidth = 400;
            label.Margin = new Thickness(0, 0, 0, 8);
            panel.Children.Add(label);

            TextBox txt = new TextBox();
            txt.Text = _defaultValue.ToString(CultureInfo.CurrentCulture);
            txt.MinWidth = 200;
            txt.Margin = new Thickness(0, 0, 0, 10);
            panel.Children.Add(txt);

            StackPanel buttons = new StackPanel();
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;

            Button ok = new Button();
            ok.Content = "OK";
            ok.MinWidth = 75;
            ok.IsDefault = true;
            ok.Margin = new Thickness(0, 0, 6, 0);
            buttons.Children.Add(ok);

            Button cancel = new Button();
            cancel.Content = "Cancel";
            cancel.MinWidth = 75;
            cancel.IsCancel = true;
            buttons.Children.Add(cancel);
            panel.Children.Add(buttons);

            win.Content = panel;

            double value = _defaultValue;
            ok.Click += (s, e) =>
            {
                double d;
                if (double.TryParse(txt.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d))
                {
                    value = d;
                    win.DialogResult = true;
                }
                else
                {
                    txt.SelectAll();
                    txt.Focus();
                }
            };
            win.Loaded += (s, e) =>
            {
                txt.SelectAll();
                txt.Focus();
            };

            if (win.ShowDialog() != true) return null;
            return value;
        }
    }
}
