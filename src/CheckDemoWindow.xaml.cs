using System;
using System.Windows;

namespace Garbenix
{
    /// <summary>
    /// 체험 기간(30일) 만료 확인 (LoginWindow.ChkDemoEnd).
    /// m_iCheckType: 0 = 계속(정품 사용자만 통과), 1 = 종료, 2 = 다시 확인.
    /// 통과 여부는 호출한 쪽이 정한다.
    /// </summary>
    public partial class CheckDemoWindow : Window
    {
        public int m_iCheckType;

        public CheckDemoWindow(int _iCheckType)
        {
            InitializeComponent();

            m_iCheckType = _iCheckType;
        }

        private void btnContinue_Click(object sender, RoutedEventArgs e)
        {
            m_iCheckType = 0;
            DialogResult = true;
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            m_iCheckType = 1;
            DialogResult = true;
        }

        private void btnRetry_Click(object sender, RoutedEventArgs e)
        {
            m_iCheckType = 2;
            DialogResult = true;
        }
    }
}
