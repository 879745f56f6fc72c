/*
 * Preference panel for one combo index, Camera_Method, kept in the application Settings rather
 * than in the IConfigManager passed in. LoadSettings selects the stored index and keeps it in Tag
 * as the baseline that IsChanged parses. Save writes and persists the index every time it runs.
 */
using System.Windows.Controls;
using MjLib;
using Garbenix.BaseClasses;
using Garbenix.Properties;

namespace Garbenix.UserControls.Preferences
{
    /// <summary>
    /// PrefPanel_03_PC.xaml에 대한 상호 작용 논리
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class PrefPanel_03_PC : UserControl, IPreferences
    {
        private IConfigManager m_configFile;

        // Constructor
        public PrefPanel_03_PC(IConfigManager _configFile)
        {
            InitializeComponent();

            m_configFile = _configFile;
        }
        
        // Implementation methods for IPreferences
        // - Validation check
        public bool IsValid()
        {
            return true;
        }
        // - Modified check
        public bool IsChanged()
        {
            // Tag holds the int from LoadSettings. It is turned back into a number with ToString
            // and int.Parse, so LoadSettings must run first.
            if (int.Parse(cmbVideoType.Tag.ToString()) != cmbVideoType.SelectedIndex) return true;

            return false;
        }
        // - Save
        public void Save()
        {
            Settings.Default.Camera_Method = cmbVideoType.SelectedIndex;
            Settings.Default.Save();
        }
        // - Load
        public void LoadSettings()
        {
            cmbVideoType.SelectedIndex = Settings.Default.Camera_Method;
            cmbVideoType.Tag = Settings.Default.Camera_Method;

            PrefPanelHelper.DisplayDefaultIndicator(cmbVideoType, 0);
        }
    }
}
