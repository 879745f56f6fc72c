/*
 * Optionally asks the user to confirm, then shows a modal version-update window and returns true
 * only when that dialog closes with a true result.
 */
using System.Windows;

using MjLib;
using Garbenix.DbObject;
using Garbenix.Modules;


namespace Garbenix.Modules
{
  class AppUpdate
  {
    /// <summary>
    /// 업데이트 받고 실행
    /// VersionUpdateWindow 팝업을 띄운다.
    /// </summary>
    public bool ShowUpdateWindow(Window _owner, bool _isAsk)
    {
        string sMsg;

        if (_isAsk)
        {
            sMsg = Properties.Resources.Str06303;
            // Answering No returns false before any window is created.
            if (MsgBox.ShowYesNo(sMsg, Properties.Resources.Str03614, true) == System.Windows.MessageBoxResult.No)
                return false;
        }

        string sAppNameEx = "FenbeRioPA_setup";
        var updateWindow = new MjWpfForms.VersionUpdateWindow(sAppNameEx);

        if (_owner != null)
        {
            updateWindow.Owner = _owner;
        }
        else
        {
            // Without an owner the window centres on screen.
            updateWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        bool? bResult = updateWindow.ShowDialog();
        // A null or false dialog result both return false.
        if (bResult != true) return false;

        return true;
    }
  }
}
