/*
 * A settings dialog for simplified packing. On load it fills an auto-complete checkbox and two
 * barcode boxes from the global GVar.ConfigDB, plus two add-on checkboxes when AddonBramezaYn is
 * set. Saving rejects matching barcodes, writes the same keys back and ends the dialog.
 */
using MjLib;
using Garbenix.Modules;
using System;
using System.Linq;
using System.Windows;

namespace Garbenix
{
    /// <summary>
    /// SimplePackingSetUpWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SimplePackingSetUpWindow : Window
    {
        /// <summary>
        /// Holds this window's own user config, keyed by the class name, and is passed only to the
        /// shared load and close helpers.
        /// </summary>
        IConfigManager m_cfgForm;
        /// <summary>
        /// The caller's config: only the pass-inspection flag lives here rather than in
        /// GVar.ConfigDB.
        /// </summary>
        IConfigManager m_cfgParent;
        public SimplePackingSetUpWindow(IConfigManager cfgParent)
        {
            InitializeComponent();

            m_cfgForm = GMod.GetUserConfig(this.GetType().Name, 1);
            m_cfgParent = cfgParent;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // If the shared load step fails, the window closes before any control is filled.
            if (!GMod.WindowLoadedCommon(this, m_cfgForm))
            {
                Close();
                return;
            }

            // bool.Parse accepts only "True" or "False" text. The default comes from
            // false.ToString(), and saves write IsChecked.ToString(), so the values round-trip.
            chkAutoProcEnd.IsChecked = bool.Parse(GVar.ConfigDB.GetValue("패킹_간소화_자동검수완료", false.ToString()));
            txtProcEnd.Text = GVar.ConfigDB.GetValue("패킹_간소화_검수완료_바코드", "");
            txtProcStop.Text = GVar.ConfigDB.GetValue("패킹_간소화_작업취소_바코드", "");

            // Save checks the same flag, so hidden checkboxes are never written back.
            if(GVar.ConfigDB.AddonBramezaYn)
            {
                dpProdSetChildShow.Visibility = Visibility.Visible;
                chkProdSetChildShow.IsChecked = bool.Parse(GVar.ConfigDB.GetValue("패킹_간소화_세트상품_구성품표시", false.ToString()));

                dpPassInspection.Visibility = Visibility.Visible;
                chkPassInspection.IsChecked = bool.Parse(m_cfgParent.GetValue("패킹_간소화_바로_검수완료", false.ToString()));

            }
            else
            {
                dpProdSetChildShow.Visibility = Visibility.Collapsed;
                dpPassInspection.Visibility = Visibility.Collapsed;
            }

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GMod.WindowClosingCommon(this, m_cfgForm);
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case System.Windows.Input.Key.F2:
                    // Only a bare F2 saves, and marking the key handled stops it from reaching the
                    // focused control.
                    if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.None)
                    {
                        // 저장
                        ControlsUtil.PerformClick(btnSave);
                        e.Handled = true;
                    }
                    break;
            }

        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // ✅ 중복 체크 (공백 제외)
            if (HasDuplicateValuesIgnoringWhitespace(txtProcEnd.Text, txtProcStop.Text))
            {
                MessageBox.Show("바코드 중복값이 있습니다.\n바코드 설정시 서로 다른값을 셋팅해주실 바랍니다.", "확인");
                return;
            }

            this.Cursor = System.Windows.Input.Cursors.Wait;

            GVar.ConfigDB.SetValue("패킹_간소화_자동검수완료", chkAutoProcEnd.IsChecked.ToString());
            GVar.ConfigDB.SetValue("패킹_간소화_검수완료_바코드", txtProcEnd.Text);
            GVar.ConfigDB.SetValue("패킹_간소화_작업취소_바코드", txtProcStop.Text);

            if (GVar.ConfigDB.AddonBramezaYn)
            {
                GVar.ConfigDB.SetValue("패킹_간소화_세트상품_구성품표시", chkProdSetChildShow.IsChecked.ToString());
                m_cfgParent.SetValue("패킹_간소화_바로_검수완료", chkPassInspection.IsChecked.ToString());
            }

            this.Cursor = System.Windows.Input.Cursors.Arrow;
            this.DialogResult = true;
        }


        /// <summary>
        /// Values are trimmed and empty ones dropped, so " 123" and "123" clash, while two blank
        /// boxes do not.
        /// </summary>
        private bool HasDuplicateValuesIgnoringWhitespace(params string[] values)
        {
            return values
                .Select(x => x.Trim())
                .Where(x => !string.IsNullOrEmpty(x))
                .GroupBy(x => x)
                .Any(g => g.Count() > 1);
        }
    }

}
