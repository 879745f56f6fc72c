/*
 * Edits the PC preferences: two auto-login check boxes and eight start-window combo boxes, each
 * combo offering a blank item and a packing-window item. LoadSettings fills the controls from
 * application settings and from the 프로그램시작화면_천년패킹 config entry, and stores each check box's loaded
 * state in its Tag. IsChanged and Save compare the current state against those Tags and against
 * the config entry. They therefore depend on LoadSettings having run first. Start-window choices
 * are kept as one ';'-separated string, built by GetCmbAppStartWinsValue and split again on load.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using MjLib;
using Garbenix.BaseClasses;

namespace Garbenix.UserControls.Preferences
{
    /// <summary>
    /// PrefPanel_01_PC.xaml에 대한 상호 작용 논리
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class PrefPanel_01_PC : UserControl, Garbenix.BaseClasses.IPreferences
    {
        /// <summary>
        /// Config store that holds the start-window string; the caller supplies it, and Save writes
        /// back to it.
        /// </summary>
        private IConfigManager m_configFile;

        /// <summary>
        /// The combos in list order: a combo's position here is its position in the saved ';'
        /// string and decides which combo the selection handler enables next.
        /// </summary>
        private ComboBox[] cmbAppStartWins;

        public PrefPanel_01_PC(IConfigManager _configFile)
        {
            InitializeComponent();

            m_configFile = _configFile;

            // 시작화면 컬렉션 정보 초기화
            cmbAppStartWins = new ComboBox[] { cmbAppStartWin1, cmbAppStartWin2, cmbAppStartWin3, cmbAppStartWin4, cmbAppStartWin5, cmbAppStartWin6, cmbAppStartWin7, cmbAppStartWin8 };
        }

        /// <summary>
        /// Rejects any two combos that hold the same non-blank item and shows the first duplicate's
        /// text, for example combo 2 and combo 5 both at index 1; index 0 is the blank item, so any
        /// number of combos may stay blank.
        /// </summary>
        public bool IsValid()
        {
            // 시작화면 설정값 검사
            for (int i = 0; i < cmbAppStartWins.Length; i++)
            {
                if (cmbAppStartWins[i].SelectedIndex > 0)
                {
                    for (int j = i + 1; j < cmbAppStartWins.Length; j++)
                    {
                        if (cmbAppStartWins[i].SelectedIndex == cmbAppStartWins[j].SelectedIndex)
                        {
                            MsgBox.ShowInformation(string.Format(Garbenix.Properties.Resources.Str06337, cmbAppStartWins[i].Text));
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The check boxes are compared with the states LoadSettings put in their Tags. The start
        /// windows are compared by rebuilding the string and matching it against the stored entry,
        /// whose default is "mnuPackingWindow".
        /// </summary>
        public bool IsChanged()
        {
            // 로그인창 설정이 변경되었으면 true 반환
            if ((bool)chkAutoLogin1.Tag != chkAutoLogin1.IsChecked) return true;

            // 설정값이 다르면 종료
            if (GetCmbAppStartWinsValue() != m_configFile.GetValue("프로그램시작화면_천년패킹", "mnuPackingWindow")) return true;

            // 로그인창 설정이 변경되었으면 true 반환
            if ((bool)chkAutoLogin2.Tag != chkAutoLogin2.IsChecked) return true;

            return false;
        }

        // 값 저장하기
        public void Save()
        {
            // 로그인창 설정이 변경되었으면 저장
            if ((bool)chkAutoLogin1.Tag != chkAutoLogin1.IsChecked)
            {
                // Each value is written only when it differs from its baseline, so untouched
                // settings keep their stored form.
                Garbenix.Properties.Settings.Default.Login1Auto = (bool)chkAutoLogin1.IsChecked;
            }

            // 설정값이 변경되었으면 저장
            string strTemp = GetCmbAppStartWinsValue();

            if (strTemp != m_configFile.GetValue("프로그램시작화면_천년패킹", "mnuPackingWindow"))
            {
                m_configFile.SetValue("프로그램시작화면_천년패킹", strTemp);
            }

            // 로그인창 설정이 변경되었으면 저장
            if ((bool)chkAutoLogin2.Tag != chkAutoLogin2.IsChecked)
            {
                Garbenix.Properties.Settings.Default.Login2Auto = (bool)chkAutoLogin2.IsChecked;
            }

            // Runs on every Save and persists the login flags; the start-window string goes to
            // m_configFile instead.
            Garbenix.Properties.Settings.Default.Save();
        }

        public void LoadSettings()
        {
            // 로그인창 설정
            chkAutoLogin1.IsChecked = Garbenix.Properties.Settings.Default.Login1Auto;
            // The loaded state becomes the baseline that IsChanged and Save compare against.
            chkAutoLogin1.Tag = chkAutoLogin1.IsChecked;
            PrefPanelHelper.DisplayDefaultIndicator(chkAutoLogin1, false);

            chkAutoLogin2.IsChecked = Garbenix.Properties.Settings.Default.Login2Auto;
            chkAutoLogin2.Tag = chkAutoLogin2.IsChecked;
            PrefPanelHelper.DisplayDefaultIndicator(chkAutoLogin2, false);

            // 시작화면 콤보박스 생성하기
            SetAppStartWin();

            // 시작화면 정보 불러오기
            string[] strAppStars = m_configFile.GetValue("프로그램시작화면_천년패킹", "mnuPackingWindow").Split(';');

            // Assigns the split pieces to the combos in order and leaves the method when the
            // pieces run out. For "mnuPackingWindow", only the first combo is set; the other seven
            // keep their current selection.
            for (int i = 0; i < cmbAppStartWins.Length; i++)
            {
                // 설정값이 더 없으면 종료
                if (strAppStars.Length - 1 < i) return;

                // 시작화면 설정하기
                cmbAppStartWins[i].SelectedValue = strAppStars[i];
            }
        }

        // 시작화면 콤보박스 생성하기
        private void SetAppStartWin()
        {
            // Builds a new list and new items for each combo, because a ComboBoxItem is an element
            // that only one combo can display at a time.
            for (int i = 0; i < cmbAppStartWins.Length; i++)
            {
                List<ComboBoxItem> lst = new List<ComboBoxItem>();
                lst.Add(new ComboBoxItem() { Tag = "", Content = Garbenix.Properties.Resources.Str00039 });
                lst.Add(new ComboBoxItem() { Tag = "mnuPackingWindow", Content = "패킹관리" });
                
                cmbAppStartWins[i].ItemsSource = lst;
            }
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Hands the link's absolute URI to the shell to open, then marks the event handled.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }

        // 시작화면 설정값 문자로 가져오기
        private string GetCmbAppStartWinsValue()
        {
            // Joins the values of the non-blank combos with ';' and skips blank ones, so gaps
            // close up. If only combo 3 holds the packing item, the result is "mnuPackingWindow"
            // with no separator; if all are blank, it is empty.
            string strTemp = string.Empty;

            for (int i = 0; i < cmbAppStartWins.Length; i++)
            {
                if (cmbAppStartWins[i].SelectedIndex > 0)
                {
                    // 시작화면 설정셋트화
                    if (strTemp != string.Empty) strTemp += ";";
                    strTemp += cmbAppStartWins[i].SelectedValue.ToString();
                }
            }

            return strTemp;
        }

        /// <summary>
        /// Finds the sender's position in cmbAppStartWins, so this one handler can serve every
        /// combo. When a combo gets a non-blank choice, the handler enables the next combo; it
        /// ignores the last combo and any unknown sender, and it never disables a combo.
        /// </summary>
        private void cmbAppStartWin1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int nIndex = System.Array.IndexOf(cmbAppStartWins, sender);
            if (nIndex < 0 || nIndex >= cmbAppStartWins.Length - 1) return;

            if (cmbAppStartWins[nIndex].SelectedIndex > 0)
            {
                cmbAppStartWins[nIndex + 1].IsEnabled = true;
            }
        }
    }
}
