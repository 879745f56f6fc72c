/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Media.Effects;

namespace Garbenix
{
    /// <summary>
    /// Interaction logic for SplashScreenView1.xaml
    /// </summary>
    public partial class SplashScreenView1 : UserControl
    {
        public SplashScreenView1()
        {
            InitializeComponent();
        }
    }
}
