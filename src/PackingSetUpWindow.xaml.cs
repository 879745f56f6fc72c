/*
 * Provides a dialog for packing setup: the camera, the video quality index, three special barcodes
 * and, when an add-on flag is on, a checkbox for showing set-product components. On load, the
 * values come from application Settings and GVar.ConfigDB into the controls, and the camera combo
 * box is filled from DirectShow video input devices. Saving (the button or F2) first checks that
 * the non-blank barcodes are distinct. It then writes everything back and sets DialogResult.
 */
using AForge.Video.DirectShow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Garbenix
{
    /// <summary>
    /// PackingSetUpWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PackingSetUpWindow : Window
    {
        private MjLib.IConfigManager m_cfgForm;

        public PackingSetUpWindow()
        {
            InitializeComponent();
            // Per-form user config, keyed by the class name; the common load and close helpers
            // receive it.
            m_cfgForm = GMod.GetUserConfig(GetType().Name, 1);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // If the shared load step fails, the window closes before any control is filled.
            if (GMod.WindowLoadedCommon(this, m_cfgForm) == false) { Close(); return; }

            // With Camera_Method 1 the main group and the extra panel are hidden, but the cameras
            // are still enumerated.
            if (Garbenix.Properties.Settings.Default.Camera_Method == 1)
            {
                grp_Main.Visibility = Visibility.Collapsed;
                dck_Etc.Visibility = Visibility.Collapsed;
            }

            InitCameras();

            /// 패킹 영상화질 셋팅
            cmbImageQuality.SelectedIndex = int.Parse(GVar.ConfigDB.GetValue("패킹_영상화질", "0"));

            /// 특수 바코드
            txtWrap.Text = GVar.ConfigDB.GetValue("패킹_촬영종료바코드", "");
            txtWorkCancel.Text = GVar.ConfigDB.GetValue("패킹_작업취소바코드", "");
            txtWorkEnd.Text = GVar.ConfigDB.GetValue("패킹_저장후촬영종료바코드", "");

            // The set-product checkbox is shown and read only under this add-on flag; bool.Parse
            // throws if the stored text is not "True" or "False".
            if(GVar.ConfigDB.AddonHmh563Yn)
            {
                dpProdSetChildShow.Visibility = Visibility.Visible;
                chkProdSetChildShow.IsChecked = bool.Parse(GVar.ConfigDB.GetValue("패킹_세트상품_구성품표시", false.ToString()));
            }
            else
            {
                dpProdSetChildShow.Visibility = Visibility.Collapsed;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GMod.WindowClosingCommon(this, m_cfgForm);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                #region Key.F2

                case Key.F2:
                    // Only a bare F2 saves; marking it handled stops the key from routing further.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        Modules.ControlsUtil.PerformClick(btnSave);
                        e.Handled = true;
                    }
                    break;

                #endregion
            }
        }

        /// <summary>
        /// 파라미터가 공백인 값은 그룹핑에서 제외
        /// </summary>
        private bool HasDuplicateValuesIgnoringWhitespace(params string[] values)
        {
            // Blank entries are skipped, so empty barcodes never count as duplicates. Example: ("
            // A", "A ", "") trims to "A", "A" and is true; ("", "", "B") is false.
            return values
                .Select(x => x.Trim())                  // trim 처리
                .Where(x => !string.IsNullOrEmpty(x))   // 빈 값 제외
                .GroupBy(x => x)                        // 그룹핑
                .Any(g => g.Count() > 1);               // 2개 이상인가? → true
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            string videoStop = txtWrap.Text;
            string workCancel = txtWorkCancel.Text;
            string workEnd = txtWorkEnd.Text;
            // On a duplicate, only a message is shown and the dialog stays open with nothing
            // saved.
            if (HasDuplicateValuesIgnoringWhitespace(videoStop, workCancel, workEnd))
            {     
                MessageBox.Show("바코드 중복값이 있습니다.\n바코드 설정시 서로 다른값을 셋팅해주실 바랍니다.", "확인");
            }
            else
            {
                Cursor = Cursors.Wait;

                /// Setup
                if (cmbCamera.SelectedValue != null)
                {
                    // The combo value is the device moniker string, which InitCameras uses as the
                    // item key.
                    Garbenix.Properties.Settings.Default.Camera_Setup = cmbCamera.SelectedValue.ToString();
                    Garbenix.Properties.Settings.Default.Save();
                }

                /// 패킹 영상화질 셋팅
                GVar.ConfigDB.SetValue("패킹_영상화질", cmbImageQuality.SelectedIndex.ToString());

                /// 특수 바코드
                GVar.ConfigDB.SetValue("패킹_촬영종료바코드", txtWrap.Text);
                // The raw text box values are stored; trimming applies only to the duplicate
                // check.
                GVar.ConfigDB.SetValue("패킹_작업취소바코드", txtWorkCancel.Text);
                GVar.ConfigDB.SetValue("패킹_저장후촬영종료바코드", txtWorkEnd.Text);

                if (GVar.ConfigDB.AddonHmh563Yn)
                {
                    // IsChecked is a nullable bool, so its text is "True" or "False" here.
                    GVar.ConfigDB.SetValue("패킹_세트상품_구성품표시", chkProdSetChildShow.IsChecked.ToString());
                }

                Cursor = Cursors.Arrow;
                // Setting DialogResult closes a window shown with ShowDialog and reports success
                // to the caller.
                DialogResult = true;
            }
        }

        private void InitCameras()
        {
            /// Setup 에 카메라 목록 memo 추가 처리

            string strMemo = string.Empty;

            // 카메라 리스트 담을 리스트 생성
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();

            // 현재 Setup 에 등록된 카메라 목록 가져오기
            FilterInfoCollection videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);

            if (videoDevices.Count == 0)
            {
                list.Add(new KeyValuePair<string, string>("-1", "없음"));
            }
            else
            {
                // With exactly one device, its moniker becomes the default when no camera has been
                // saved. With several devices, the default stays empty and matches no item.
                if (videoDevices.Count == 1)
                    strMemo = videoDevices[0].MonikerString;

                foreach (FilterInfo item in videoDevices)
                {
                    // The moniker string is the key and the friendly name is the display text,
                    // which the next two lines bind.
                    list.Add(new KeyValuePair<string, string>(item.MonikerString, item.Name));
                }

                cmbCamera.DisplayMemberPath = "Value";
                cmbCamera.SelectedValuePath = "Key";

                cmbCamera.ItemsSource = list;

                // A saved camera moniker takes precedence over the single-device default.
                if (Garbenix.Properties.Settings.Default.Camera_Setup == "")
                {
                    cmbCamera.SelectedValue = strMemo;
                }
                else
                {
                    cmbCamera.SelectedValue = Garbenix.Properties.Settings.Default.Camera_Setup;
                }
            }
        }
    }
}
