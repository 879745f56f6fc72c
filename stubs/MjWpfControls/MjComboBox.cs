// Stand-in for MjWpfControls.MjComboBox (MjWpfControls library): a plain WPF ComboBox.
using System.Windows.Controls;

namespace MjWpfControls
{
    public class MjComboBox : ComboBox
    {
    }
}
