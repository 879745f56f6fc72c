/*
 * Edits how many decimal places are used for quantity, unit price, amount and weight. Each combo's
 * SelectedIndex is the number of places. LoadSettings copies the four values from DbObject.Options
 * into the combos. IsValid requires that all four combos have a selection, and IsChanged compares
 * them against the options. Save writes each changed value through SetValue and updates the
 * in-memory option only when that write reports success. A static field mirrors the quantity
 * choice for code outside the panel.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Garbenix.BaseClasses;

namespace Garbenix.UserControls.Preferences
{
    /// <summary>
    /// PrefPanel_02_DB.xaml에 대한 상호 작용 논리
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class PrefPanel_02_DB : UserControl,Garbenix.BaseClasses.IPreferences
    {
        private DbObject.Options m_configDB;

        /// <summary>
        /// Static copy of the quantity decimal count, shared by every instance. LoadSettings sets
        /// it from the options, and the quantity combo's handler keeps it in step with later picks,
        /// before anything is saved.
        /// </summary>
        public static int m_iQtyPoint;

        public PrefPanel_02_DB(DbObject.Options _configDB)
        {
            InitializeComponent();

            m_configDB = _configDB;
        }

        public bool IsValid()
        {
            // SelectedIndex is -1 when a combo has no selection. Each check shows its own message
            // and stops at the first empty combo.
            if (cmbQty.SelectedIndex == -1)
            {
                MessageBox.Show(Garbenix.Properties.Resources.Str06336);
                return false;
            }

            if (cmbPrice.SelectedIndex == -1)
            {
                MessageBox.Show(Garbenix.Properties.Resources.Str06347);
                return false;
            }

            if (cmbAmt.SelectedIndex == -1)
            {
                MessageBox.Show(Garbenix.Properties.Resources.Str06349);
                return false;
            }

            if (cmbWgt.SelectedIndex == -1)
            {
                MessageBox.Show(Garbenix.Properties.Resources.Str13024);
                return false;
            }

            return true;
        }

        public bool IsChanged()
        {
            // 수량 자릿수설정 변경되었으면 종료
            if (cmbQty.SelectedIndex != m_configDB.OptQtyDecNum) return true;

            // 단가 자릿수설정 변경되었으면 종료
            if (cmbPrice.SelectedIndex != m_configDB.OptPriceDecNum) return true;

            // 금액 자릿수설정 변경되었으면 종료
            if (cmbAmt.SelectedIndex != m_configDB.OptAmtDecNum) return true;

            // 무게 자릿수설정 변경되었으면 종료
            if (cmbWgt.SelectedIndex != m_configDB.OptWgtDecNum) return true;

            return false;
        }

        // 값 저장하기
        public void Save()
        {
            //수량 자릿수 - 변경사항 적용
            if (cmbQty.SelectedIndex != m_configDB.OptQtyDecNum)
            {
                // The option property is updated only when SetValue returns true, so a failed
                // write leaves IsChanged still reporting a difference.
                if (m_configDB.SetValue("수량소수점수", cmbQty.SelectedIndex.ToString()))
                {
                    m_configDB.OptQtyDecNum = cmbQty.SelectedIndex;
                }

                //입력수량자릿수 - 변경사항 적용
                if (cmbQty.SelectedIndex < System.Convert.ToInt32(m_configDB.GetValue("ON수량소수점수", "0")))
                {
                    // The ON수량소수점수 value is capped at the new quantity count. With a stored 3 and
                    // a new 2 it becomes 2; a stored 1 stays as it is. This runs even when the
                    // write above failed.
                    m_configDB.SetValue("ON수량소수점수", cmbQty.SelectedIndex.ToString());
                }
            }

            // 단가 자릿수 - 변경사항 적용
            if (cmbPrice.SelectedIndex != m_configDB.OptPriceDecNum)
            {
                if (m_configDB.SetValue("단가소수점수", cmbPrice.SelectedIndex.ToString()))
                {
                    m_configDB.OptPriceDecNum = cmbPrice.SelectedIndex;
                }
            }

            // 금액 자릿수 - 변경사항 적용
            if (cmbAmt.SelectedIndex != m_configDB.OptAmtDecNum)
            {
                if (m_configDB.SetValue("금액소수점수", cmbAmt.SelectedIndex.ToString()))
                {
                    m_configDB.OptAmtDecNum = cmbAmt.SelectedIndex;
                }
            }

            // 무게 자릿수 - 변경사항 적용
            if (cmbWgt.SelectedIndex != m_configDB.OptWgtDecNum)
            {
                if (m_configDB.SetValue("무게소수점수", cmbWgt.SelectedIndex.ToString()))
                {
                    m_configDB.OptWgtDecNum = cmbWgt.SelectedIndex;
                }
            }
        }

        public void LoadSettings()
        {
            // 수량 자릿수 설정값 가져오기
            cmbQty.SelectedIndex = m_configDB.OptQtyDecNum;
            // The second argument varies by control: 0 for quantity, price and amount, 2 for
            // weight.
            PrefPanelHelper.DisplayDefaultIndicator(cmbQty, 0);

            // 단가 자릿수 설정값 가져오기
            cmbPrice.SelectedIndex = m_configDB.OptPriceDecNum;
            PrefPanelHelper.DisplayDefaultIndicator(cmbPrice, 0);

            // 금액 자릿수 설정값 가져오기
            cmbAmt.SelectedIndex = m_configDB.OptAmtDecNum;
            PrefPanelHelper.DisplayDefaultIndicator(cmbAmt, 0);

            // 무게 자릿수 설정값 가져오기
            cmbWgt.SelectedIndex = m_configDB.OptWgtDecNum;
            PrefPanelHelper.DisplayDefaultIndicator(cmbWgt, 2);

            // Resets the shared copy to the loaded value, even when the quantity combo's handler
            // did not run.
            m_iQtyPoint = m_configDB.OptQtyDecNum;
        }

        private void cmbQty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips events in which nothing was deselected, such as a combo's first selection.
            if (e.RemovedItems.Count ==0) return;
                
            m_iQtyPoint = cmbQty.SelectedIndex;
        }
    }
}
