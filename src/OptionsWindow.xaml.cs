/*
 * Shows the preferences dialog, with one column of PC settings and one of DB settings, each
 * indexed by Config_DB.ENV_TYPE. ContentRendered works out the view, input and delete rights per
 * column: the PC column is always granted and the DB column is asked of GVar.Auth. It then selects
 * the first tree node. Each selection builds that node's panels only for columns the user may
 * view, disables them without input rights, and shows them in pnlPC or pnlDB. If a column has no
 * panel, that column's empty label is shown instead. Every panel ever shown stays in m_prefPanels,
 * so Save validates and saves them all, and a close without saving asks first if any panel reports
 * changes.
 */
using MjLib;
using MjWpfForms;
using Garbenix.BaseClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garbenix.UserControls.Preferences;
using System.Windows.Media;

namespace Garbenix
{
    public partial class OptionsWindow : Window
    {
        //-------------------------------------------------------
        List<Control>[] m_prefPanels = new List<Control>[] { new List<Control>(), new List<Control>() };
        /// <summary>
        /// Host panel and empty label per column, filled in Window_Loaded; tree selection handlers
        /// index them, so they must not run before Loaded.
        /// </summary>
        StackPanel[] m_panel;
        Label[] m_lblEmpty;
        /// <summary>
        /// The panel currently visible in each column; it is collapsed before another one is shown.
        /// </summary>
        Control[] m_activePanel = new Control[2];

        /// <summary>
        /// Rights per column; all stay false until Window_ContentRendered sets them, and the tree
        /// selection handler reads them.
        /// </summary>
        bool[] m_authViews = new bool[2];
        bool[] m_authInputs = new bool[2];
        bool[] m_authDel = new bool[2];

        /// <summary>
        /// Last selected tree item, taken from the selection event.
        /// </summary>
        TreeViewItem m_item = null;
        private MainWindow m_mainWin;

        //-------------------------------------------------------
        public OptionsWindow()
        {
            InitializeComponent();

            // Every per-column array has two slots, and the loops below run from PC to DB, so
            // these two enum values must be the indexes 0 and 1.
            m_authViews[(int)Config_DB.ENV_TYPE.PC] = false;
            m_authViews[(int)Config_DB.ENV_TYPE.DB] = false;
            m_authInputs[(int)Config_DB.ENV_TYPE.PC] = false; ;
            m_authInputs[(int)Config_DB.ENV_TYPE.DB] = false;
            m_authDel[(int)Config_DB.ENV_TYPE.PC] = false;
            m_authDel[(int)Config_DB.ENV_TYPE.DB] = false;

            // The main window is kept so btnRestore_Click can reach its settings backup manager.
            m_mainWin = (MainWindow)Application.Current.MainWindow;
        }

        //-------------------------------------------------------
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            m_panel = new StackPanel[] { pnlPC, pnlDB };
            m_lblEmpty = new Label[] { lblEmptyPC, lblEmptyDB };

            // For one specific database user or a demo license, the restore button is hidden for
            // this whole session.
            if (GVar.Db.DbUser == "devuser" || GVar.License.IsDemoUser)
            {
                btnRestore.Visibility = Visibility.Collapsed;
            }
        }

        //-------------------------------------------------------
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            m_authViews[(int)Config_DB.ENV_TYPE.PC] = true;
            // DB viewing is looked up under this window's class name with the key "DB"; PC viewing
            // on the line above is granted unconditionally.
            m_authViews[(int)Config_DB.ENV_TYPE.DB]
                = GVar.Auth.GetValue(GetType().Name, "DB", DbObject.AuthorityType.VIEW_OR_USE, false, true);

            if (!m_authViews[(int)Config_DB.ENV_TYPE.PC] && !m_authViews[(int)Config_DB.ENV_TYPE.DB])
            {
                // 이 화면을 열을 수 있도록, 부모 권한이 부여되어 있지 않습니다.
                MsgBox.ShowExclamation(Properties.Resources.Str04150, "");
                Close();
                return;
            }
            else if (!m_authViews[(int)Config_DB.ENV_TYPE.PC])
            {
                lblEmptyPC.Content = Properties.Resources.Str04152;
                lblEmptyPC.Background = Brushes.Red;
            }
            else if (!m_authViews[(int)Config_DB.ENV_TYPE.DB])
            {
                lblEmptyDB.Content = Properties.Resources.Str04130;
                lblEmptyDB.Background = Brushes.Red;
            }

            // Input rights are looked up only for columns that may be viewed, so a column without
            // viewing keeps input false.
            if (m_authViews[(int)Config_DB.ENV_TYPE.PC])
                m_authInputs[(int)Config_DB.ENV_TYPE.PC] = true;
            if (m_authViews[(int)Config_DB.ENV_TYPE.DB])
                m_authInputs[(int)Config_DB.ENV_TYPE.DB]
                    = GVar.Auth.GetValue(GetType().Name, "DB", DbObject.AuthorityType.INPUT, false, true);

            // With no input right for either column, Save is disabled; when only one column lacks
            // input, the user is just informed and that column's panels are disabled at selection
            // time.
            if (!m_authInputs[(int)Config_DB.ENV_TYPE.PC] && !m_authInputs[(int)Config_DB.ENV_TYPE.DB])
            {
                // 사용자 계정, 권한, 소속의  부모 권한을 확인 바랍니다.
                MsgBox.ShowInformation(Properties.Resources.Str04153, "");
                btnSave.IsEnabled = false;
            }
            else if (!m_authInputs[(int)Config_DB.ENV_TYPE.PC]) // 사용자 계정 , 권한 ,소속  PC 옵션 
            {
                if (m_authViews[(int)Config_DB.ENV_TYPE.PC])
                    MsgBox.ShowInformation(Properties.Resources.Str04151, "");
            }
            else if (!m_authInputs[(int)Config_DB.ENV_TYPE.DB])
            {
                if (m_authViews[(int)Config_DB.ENV_TYPE.DB])
                    MsgBox.ShowInformation(Properties.Resources.Str04149, "");
            }

            if (m_authViews[(int)Config_DB.ENV_TYPE.PC])
                m_authDel[(int)Config_DB.ENV_TYPE.PC] = true;
            // As with input, the DB delete right is read only when DB viewing is allowed.
            if (m_authViews[(int)Config_DB.ENV_TYPE.DB])
                m_authDel[(int)Config_DB.ENV_TYPE.DB]
                    = GVar.Auth.GetValue(GetType().Name, "DB", DbObject.AuthorityType.DEL, false, true);

            // Selecting a node here raises treeView1_SelectedItemChanged, which builds the first
            // panels; it must come after the rights above are set, because that handler reads
            // them. When the first node has children, its first child is selected instead.
            var tviFirst = treeView1.Items[0] as TreeViewItem;
            if (tviFirst != null)
            {
                if (tviFirst.HasItems)
                    tviFirst = tviFirst.Items[0] as TreeViewItem;

                tviFirst.IsSelected = true;
            }
        }

        //-------------------------------------------------------
        private void Window_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A close after Save has DialogResult true and skips the prompt; otherwise answering
            // No cancels the close.
            if ((DialogResult != true) && IsChangedInAllControls())
            {
                if (MsgBox.ShowYesNo(this, Properties.Resources.MSG_NOT_SAVED_CLOSE,
                                           Properties.Resources.Str04011, false) == System.Windows.MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        //-------------------------------------------------------
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Each column is validated and then saved before the next column is validated, so a DB
            // panel that fails IsValid stops the loop after the PC panels were already saved.
            for (int tabIndex = 0; tabIndex < m_prefPanels.GetLength(0); tabIndex++)
            {
                foreach (var item in m_prefPanels[tabIndex])
                {
                    IPreferences pref = item as IPreferences;
                    if (!pref.IsValid())
                    {
                        return;
                    }
                }

                foreach (var item in m_prefPanels[tabIndex])
                {
                    IPreferences pref = item as IPreferences;
                    pref.Save();
                }
            }

            FloatMsg.Show(Properties.Resources.MSG_SAVE_SUCC, false, 1000);
            DialogResult = true;
        }

        /// <summary>
        /// Only panels that were opened at least once are in m_prefPanels, so settings on nodes
        /// never visited are not checked.
        /// </summary>
        private bool IsChangedInAllControls()
        {
            for (int tabIndex = 0; tabIndex < m_prefPanels.GetLength(0); tabIndex++)
            {
                foreach (var item in m_prefPanels[tabIndex])
                {
                    IPreferences pref = item as IPreferences;
                    if (pref.IsChanged())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A control that does not implement IPreferences is shown without loading any settings.
        /// </summary>
        private void LoadPrefPanel(int _tabIndex, Control ctl)
        {
            IPreferences pref = ctl as IPreferences;
            if (pref == null) return;

            pref.LoadSettings();
        }

        //-------------------------------------------------------
        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        //-------------------------------------------------------
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count == 0)
            {

            }
        }

        //-------------------------------------------------------
        private void checkBox_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Called after the caller appended _newPanel to m_prefPanels. Example: the PC list holds
        /// [Panel01]; selecting the node for Panel18 appends it, GetIndexOf finds no match, and
        /// Panel18 is loaded and added to the host. Selecting Panel01's node again appends a new
        /// Panel01, GetIndexOf finds the old one at index 0, the new copy is removed and the old
        /// instance is made visible again, so unsaved edits survive tree navigation.
        /// </summary>
        private void TvAfterSelect(int _tabIndex, Control _newPanel)
        {
            int pos = GetIndexOf(_tabIndex, _newPanel);
            if (pos == -1)
            {
                // 최초
                LoadPrefPanel(_tabIndex, _newPanel);
                m_panel[_tabIndex].Children.Add(_newPanel);
            }
            else
            {
                //이전 Control 제거
                m_prefPanels[_tabIndex].RemoveAt(m_prefPanels[_tabIndex].Count - 1);

                // 이미 Load된 Control
                _newPanel = m_prefPanels[_tabIndex][pos];
                _newPanel.Visibility = Visibility.Visible;
            }

            m_activePanel[_tabIndex] = _newPanel;
        }

        private int GetIndexOf(int _tabIndex, Control ctl)
        {
            // The bound is Count - 1 so the entry the caller just appended is never matched
            // against itself; matching by type name keeps one instance per panel class per column.
            for (int pos = 0; pos < m_prefPanels[_tabIndex].Count - 1; pos++)
            {
                if (m_prefPanels[_tabIndex][pos].GetType().Name == ctl.GetType().Name)
                {
                    return pos;
                }
            }

            return -1;
        }

        private void treeView1_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A slot stays null when the node has no panel for that column or the column may not
            // be viewed.
            Control[] newPanel = new Control[2];
            m_item = e.NewValue as TreeViewItem;
            string itemName = m_item.Name;

            switch (itemName)
            {
                case "tviStartEnd":     // 시스템>시작과 종료
                    if (m_authViews[(int)Config_DB.ENV_TYPE.PC])
                        newPanel[(int)Config_DB.ENV_TYPE.PC] = new PrefPanel_01_PC(GVar.ConfigPC);
                    break;

                case "tviDecimalPoint": // 시스템>소수점수
                    if (m_authViews[(int)Config_DB.ENV_TYPE.DB])
                        newPanel[(int)Config_DB.ENV_TYPE.DB] = new PrefPanel_02_DB(GVar.ConfigDB);
                    break;

                case "tviETC":      //시스템>기타
                    if (m_authViews[(int)Config_DB.ENV_TYPE.PC])
                        newPanel[(int)Config_DB.ENV_TYPE.PC] = new PrefPanel_18_PC(GVar.ConfigPC);
                    if (m_authViews[(int)Config_DB.ENV_TYPE.DB])
                        newPanel[(int)Config_DB.ENV_TYPE.DB] = new PrefPanel_18_DB(GVar.ConfigDB);
                    break;

                case "tviVideosharing":     //시스템>영상공유
                    if (m_authViews[(int)Config_DB.ENV_TYPE.PC])
                        newPanel[(int)Config_DB.ENV_TYPE.PC] = new PrefPanel_03_PC(GVar.ConfigPC);
                    if (m_authViews[(int)Config_DB.ENV_TYPE.DB])
                        newPanel[(int)Config_DB.ENV_TYPE.DB] = new PrefPanel_03_DB(GVar.ConfigDB);
                    break;
            }

            // With no panel for either column, both current panels are hidden and both empty
            // labels are shown.
            if (newPanel[(int)Config_DB.ENV_TYPE.PC] == null && newPanel[(int)Config_DB.ENV_TYPE.DB] == null)
            {
                for (int envType = (int)Config_DB.ENV_TYPE.PC; envType <= (int)Config_DB.ENV_TYPE.DB; envType++)
                {
                    if (m_activePanel[envType] != null)
                        m_activePanel[envType].Visibility = Visibility.Collapsed;

                    m_lblEmpty[envType].Visibility = Visibility.Visible;
                }
            }
            else
            {
                for (int envType = (int)Config_DB.ENV_TYPE.PC; envType <= (int)Config_DB.ENV_TYPE.DB; envType++)
                {
                    if (m_activePanel[envType] != null)
                        m_activePanel[envType].Visibility = Visibility.Collapsed;

                    if (newPanel[envType] != null)
                    {
                        m_lblEmpty[envType].Visibility = Visibility.Collapsed;

                        // Without input rights, the panel is still shown so its values can be
                        // read, but it cannot be edited.
                        if (!m_authInputs[envType])
                            newPanel[envType].IsEnabled = false;

                        // The panel is appended before TvAfterSelect, because GetIndexOf skips the
                        // last entry and TvAfterSelect removes that entry again when an instance
                        // of the same class already exists.
                        m_prefPanels[envType].Add(newPanel[envType]);
                        TvAfterSelect(envType, newPanel[envType]);
                    }
                    else
                    {
                        m_lblEmpty[envType].Visibility = Visibility.Visible;
                    }
                }
            }
        }

        private void btnOptionsClear_Click(object sender, RoutedEventArgs e)
        {

        }

        //---------------------------------------------------------------------
        private void StackPanel_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Ctrl+right-click switches the clear button between Hidden and Visible; any state
            // other than Hidden becomes Hidden.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (btnOptionsClear.Visibility == System.Windows.Visibility.Hidden)
                    btnOptionsClear.Visibility = System.Windows.Visibility.Visible;
                else
                    btnOptionsClear.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        //---------------------------------------------------------------------
        private void LblPC_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (m_activePanel[(int)Config_DB.ENV_TYPE.PC] == null)
                return;

            // A right-click on the PC label is re-raised on the active PC panel, so the panel's
            // own right-click handling also works from the label.
            m_activePanel[(int)Config_DB.ENV_TYPE.PC].RaiseEvent(e);
        }

        //---------------------------------------------------------------------
        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            // The observer is stopped while Restore runs and is started again only after it
            // returns.
            m_mainWin.mainSettingsBackupManager.StopObserver();
            m_mainWin.mainSettingsBackupManager.Restore(false);
            m_mainWin.mainSettingsBackupManager.StartObserver();
        }
    }
}
