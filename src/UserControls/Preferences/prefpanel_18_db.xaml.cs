/*
 * Preference panel for one combo index, the base data choice, kept in Options both under its
 * stored key and in the cached OptBasePackingData property. IsChanged and Save compare the
 * selection with that property, not with a Tag baseline.
 */
using System.Windows;
using System.Windows.Controls;
using Garbenix.BaseClasses;
using Garbenix.DbObject;
using Garbenix.Properties;

namespace Garbenix.UserControls.Preferences
{
    /// <summary>
    /// PrefPanel_18_DB.xaml에 대한 상호 작용 논리
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class PrefPanel_18_DB : UserControl, IPreferences
    {
        private Options m_configDB;

        // Constructor
        public PrefPanel_18_DB(Options _configDB)
        {
            InitializeComponent();

            m_configDB = _configDB;

            // With AddonBramezaYn set, the base data row is collapsed, but its combo is still
            // loaded and still checked by IsValid.
            if (GVar.ConfigDB.AddonBramezaYn) dckBaseData.Visibility = System.Windows.Visibility.Collapsed;
        }
        
        // Implementation methods for IPreferences
        // - Validation check
        public bool IsValid()
        {
            // -1 means no item is selected.
            if (cmbBaseData.SelectedIndex == -1)
            {
                System.Windows.MessageBox.Show("패킹기준데이터 설정이 잘못되었습니다.");
                return false;
            }

            // Validation Ok!
            return true;
        }
        // - Modified check
        public bool IsChanged()
        {
            if (cmbBaseData.SelectedIndex != m_configDB.OptBasePackingData) return true;

            return false;
        }
        // - Save
        public void Save()
        {
            if (cmbBaseData.SelectedIndex != m_configDB.OptBasePackingData)
            {
                // The cached property is updated only when SetValue reports success, so after a
                // failed write IsChanged still reports the change.
                if (m_configDB.SetValue("패킹처리기준구분", cmbBaseData.SelectedIndex.ToString()))
                {
                    m_configDB.OptBasePackingData = cmbBaseData.SelectedIndex;
                }
            }
        }
        // - Load
        public void LoadSettings()
        {
            cmbBaseData.SelectedIndex = m_configDB.OptBasePackingData;

            PrefPanelHelper.DisplayDefaultIndicator(cmbBaseData, 0);
        }
    }
}
