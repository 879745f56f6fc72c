// Stand-in for MjWpfControls.MjTextBox (MjWpfControls library): a WPF TextBox that remembers whether
// its text was changed since IsModified was last cleared.
using System.Windows.Controls;

namespace MjWpfControls
{
    public class MjTextBox : TextBox
    {
        /// <summary>Text 가 바뀌면 true. 저장한 쪽이 false 로 되돌린다.</summary>
        public bool IsModified { get; set; }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            IsModified = true;
        }
    }
}
