// Stand-in for MjLib.MsgBox, the vendor's message-box helper (see README).
// Plain WPF MessageBox calls, in the call forms src/ uses.
using System.Windows;

namespace MjLib
{
    public static class MsgBox
    {
        public static void ShowInformation(string _msg)
        {
            ShowInformation(_msg, string.Empty);
        }

        public static void ShowInformation(string _msg, string _caption)
        {
            MessageBox.Show(_msg, _caption ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void ShowExclamation(string _msg)
        {
            ShowExclamation(_msg, string.Empty);
        }

        public static void ShowExclamation(string _msg, string _caption)
        {
            MessageBox.Show(_msg, _caption ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        public static void ShowError(string _msg)
        {
            ShowError(_msg, string.Empty);
        }

        public static void ShowError(string _msg, string _caption)
        {
            MessageBox.Show(_msg, _caption ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static MessageBoxResult ShowYesNo(string _msg, string _caption)
        {
            return ShowYesNo(_msg, _caption, true);
        }

        /// <summary>
        /// 예/아니요. _isDefaultYes 가 false 면 아니요가 기본 단추다.
        /// </summary>
        public static MessageBoxResult ShowYesNo(string _msg, string _caption, bool _isDefaultYes)
        {
            return MessageBox.Show(_msg, _caption ?? string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question,
                _isDefaultYes ? MessageBoxResult.Yes : MessageBoxResult.No);
        }

        public static MessageBoxResult ShowYesNo(Window _owner, string _msg)
        {
            return ShowYesNo(_owner, _msg, string.Empty, true);
        }

        public static MessageBoxResult ShowYesNo(Window _owner, string _msg, string _caption, bool _isDefaultYes)
        {
            if (_owner == null) return ShowYesNo(_msg, _caption, _isDefaultYes);
            return MessageBox.Show(_owner, _msg, _caption ?? string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question,
                _isDefaultYes ? MessageBoxResult.Yes : MessageBoxResult.No);
        }

        /// <summary>
        /// 예/아니요/취소. _defaultButton: 1 예, 2 아니요, 3 취소.
        /// </summary>
        public static MessageBoxResult ShowYesNoCancel(string _msg, string _caption, int _defaultButton)
        {
            MessageBoxResult def = _defaultButton == 2 ? MessageBoxResult.No
                : _defaultButton == 3 ? MessageBoxResult.Cancel : MessageBoxResult.Yes;
            return MessageBox.Show(_msg, _caption ?? string.Empty, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, def);
        }
    }
}
