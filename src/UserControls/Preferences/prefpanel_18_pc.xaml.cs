/*
 * Preference panel for two combo indexes, ExcelExtension and BasePackingType, both kept in the
 * application Settings. ExcelExtension is compared with a Tag baseline, while BasePackingType is
 * compared with Settings directly. Save assigns both and persists them with one Settings.Save
 * call.
 */
using System.Windows.Controls;
using MjLib;
using Garbenix.BaseClasses;
using Garbenix.Properties;
using System.Windows;

namespace Garbenix.UserControls.Preferences
{
    /// <summary>
    /// PrefPanel_18_PC.xaml에 대한 상호 작용 논리
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class PrefPanel_18_PC : UserControl, IPreferences
    {
        private IConfigManager m_configFile;

        // Constructor
        public PrefPanel_18_PC(IConfigManager _configFile)
        {
            InitializeComponent();

            m_configFile = _configFile;

            // AddonBramezaYn collapses the base data row; its combo is still loaded and still
            // checked by IsValid.
            if (GVar.ConfigDB.AddonBramezaYn) dckBaseData.Visibility = Visibility.Collapsed;
        }
        
        // Implementation methods for IPreferences
        // - Validation check
        public bool IsValid()
        {
            if (cmbBaseData.SelectedIndex == -1)
            {
                System.Windows.MessageBox.Show("패킹기준데이터 설정이 잘못되었습니다.");
                return false;
            }
            return true;
        }
        // - Modified check
        public bool IsChanged()
        {
            // Tag is set from the int setting in LoadSettings and is parsed back from text here,
            // so LoadSettings must run first.
            if (int.Parse(cmbExcelExtension.Tag.ToString()) != cmbExcelExtension.SelectedIndex) return true;
            if (cmbBaseData.SelectedIndex != Settings.Default.BasePackingType) return true;

            return false;
        }
        // - Save
        public void Save()
        {
            // Assigned even when unchanged, which leaves an equal value as it was.
            Settings.Default.ExcelExtension = cmbExcelExtension.SelectedIndex;
            if (cmbBaseData.SelectedIndex != Settings.Default.BasePackingType)
            {
                Settings.Default.BasePackingType = cmbBaseData.SelectedIndex;
            }

            // One Save call persists both settings.
            Settings.Default.Save();
        }
        // - Load
        public void LoadSettings()
        {
            cmbExcelExtension.SelectedIndex = Settings.Default.ExcelExtension;
            cmbExcelExtension.Tag = Settings.Default.ExcelExtension;
            // The combo is tinted when the stored extension index is not 0.
            PrefPanelHelper.DisplayDefaultIndicator(cmbExcelExtension, 0);

            cmbBaseData.SelectedIndex = Settings.Default.BasePackingType;
            cmbBaseData.Tag = Settings.Default.BasePackingType;
            // Tinted when the stored base data index is not 0.
            PrefPanelHelper.DisplayDefaultIndicator(cmbBaseData, 0);
        }
    }
}
