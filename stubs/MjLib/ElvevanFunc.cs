// Stand-in for ElvevanFunc, the vendor's remote-support client launcher (see README).
// It lives in namespace MjLib so that MainWindow (which imports MjLib) finds it. The vendor's
// remote-support tool is not part of this build: the stand-in only tells the user so.
using System.Windows;

namespace MjLib
{
    public static class ElvevanFunc
    {
        public static void GoRemoteAS()
        {
            MessageBox.Show("원격지원 프로그램이 설치되어 있지 않아 원격지원을 사용할 수 없습니다.\n(Remote support is not available.)",
                "원격지원", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
