// Stand-in for MjWpfForms.VersionUpdateWindow (MjWpfForms library): the update dialog. The vendor's
// installer download is not rebuilt: the dialog says a new version of the named setup exists and
// returns false (nothing was installed). Plain WPF window.
using System.Windows;
using System.Windows.Controls;

namespace MjWpfForms
{
    public class VersionUpdateWindow : Window
    {
        public VersionUpdateWindow(string _setupName)
        {
            Title = _setupName;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel panel = new StackPanel() { Margin = new Thickness(20) };
            panel.Children.Add(new TextBlock()
            {
                Text = "새 버전 설치 파일(" + _setupName + ")은 이 프로그램에서 내려받을 수 없습니다.\n제공처에서 설치 파일을 받아 설치하십시오.",
                Margin = new Thickness(0, 0, 0, 12)
            });
            Button btnClose = new Button() { Content = "닫기", Width = 80, HorizontalAlignment = HorizontalAlignment.Right, IsCancel = true, IsDefault = true };
            btnClose.Click += (s, e) => { DialogResult = false; };
            panel.Children.Add(btnClose);
            Content = panel;
        }
    }
}
