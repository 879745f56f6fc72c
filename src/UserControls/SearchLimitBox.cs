/*
 * A check box paired with a numeric limit text box. When Setting receives a config manager, it
 * restores both from entries named after the control (Name + "_Checked", Name + "_Value"). After
 * that, each user click or text edit is written back under the same names. The change handlers do
 * nothing before the control is loaded or while it is in the designer.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using DevExpress.Xpf.Grid;
using MjLib;
using MjWpfControls;


namespace Garbenix.UserControls
{
    /// <summary>
    /// SearchLimitBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SearchLimitBox : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 구성요소가 선택된 상태인지 여부를 나타냅니다.
        /// </summary>
        [DescriptionAttribute("구성요소가 선택된 상태인지 여부를 나타냅니다."), CategoryAttribute("Ralrarex"), DefaultValueAttribute(true)]
        public bool IsChecked
        {
            get
            {
                // True only when the box is checked and the text parses to a positive number.
                // Checked with text "abc" or "0" gives false, so reading this after setting it to
                // true can still return false.
                return (chkLimit.IsChecked == true && Value > 0);
            }
            set
            {
                chkLimit.IsChecked = value;
            }
        }

        /// <summary>
        /// 컨트롤의 현재값을 나타냅니다.
        /// </summary>
        [DescriptionAttribute("컨트롤의 현재값을 나타냅니다."), CategoryAttribute("Ralrarex"), DefaultValueAttribute(typeof(decimal), "500")]
        public decimal Value
        {
            get
            {
                decimal rtn;

                // Unparsable or empty text reads as 0, and parsing uses the current culture.
                if (decimal.TryParse(txtLimit.Text, out rtn))
                {
                    return rtn;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                txtLimit.Text = value.ToString();
            }
        }

        public int GetIntValue()
        {
            int rtn;

            // Accepts only whole-number text: "12.5" returns 0, not 12.
            if (int.TryParse(txtLimit.Text, out rtn))
            {
                return rtn;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 설정 파일입니다.
        /// </summary>
        private IConfigManager m_cfgFile = null;

        public SearchLimitBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 기본 설정입니다.
        /// </summary>
        /// <param name="_cfgFile">설정 파일입니다.</param>
        public void Setting(IConfigManager _cfgFile = null)
        {
            if (_cfgFile != null)
            {
                // Clears the field first so that the text change made while restoring does not
                // write back through txtLimit_TextChanged. The field is reattached once restoring
                // is done.
                m_cfgFile = null;

                // 설정 파일을 이용할 경우 이전 설정값 불러오기
                string chkDefValue = chkLimit.IsChecked.ToString();
                string ChkValue = _cfgFile.GetValue(Name + "_Checked", chkDefValue);

                // The current state, as text, serves as the default, and the box is toggled only
                // when the saved text differs. For example, the box shows True and the saved value
                // is "False", so it flips to false. Setting IsChecked in code raises no Click, so
                // txtLimit.IsEnabled is left unchanged here.
                if (ChkValue != chkDefValue)
                {
                    chkLimit.IsChecked = !chkLimit.IsChecked;
                }

                string txtDefValue = txtLimit.Text;
                string valueStr = _cfgFile.GetValue(Name + "_Value", txtDefValue);

                if (valueStr != txtDefValue)
                {
                    decimal dValue;

                    // Saved text that does not parse is ignored and the current text stays. Parsed
                    // text is written back in decimal's own ToString form.
                    if (decimal.TryParse(valueStr, out dValue))
                    {
                        try
                        {
                            txtLimit.Text = dValue.ToString();
                        }
                        catch (ArgumentOutOfRangeException e)
                        {
                            GMod.ExceptionCommon(e);
                        }
                    }
                }

                // 설정 파일 정보 갱신
                m_cfgFile = _cfgFile;
            }
        }

        private void chkLimit_Click(object sender, RoutedEventArgs e)
        {
            // 컨트롤이 로드되지 않았거나 디자인 모드일 경우 종료
            if (IsLoaded == false || DesignerProperties.GetIsInDesignMode(this) == true) return;

            // 설정 파일이 지정되어 있을 경우 현재 값으로 설정하기
            if (m_cfgFile != null)
            {
                m_cfgFile.SetValue(Name + "_Checked", chkLimit.IsChecked.ToString());
            }

            // The text box is editable only while the box is checked.
            txtLimit.IsEnabled = (bool)chkLimit.IsChecked;
        }

        private void txtLimit_TextChanged(object sender, TextChangedEventArgs e)
        {
            // 컨트롤이 로드되지 않았거나 디자인 모드일 경우 종료
            if (IsLoaded == false || DesignerProperties.GetIsInDesignMode(this) == true) return;

            // 설정 파일이 지정되어 있을 경우 현재 값으로 설정하기
            if (m_cfgFile != null)
            {
                // Stores the raw text, even when it does not parse; Value and Setting handle such
                // text later.
                m_cfgFile.SetValue(Name + "_Value", txtLimit.Text);
            }
        }
    }
}
