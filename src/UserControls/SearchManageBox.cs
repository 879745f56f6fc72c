/*
 * A search bar made of a field combo filled with SearchItem objects, an operator combo and a text
 * box. GetSQL turns them into a SQL condition fragment. Setting must run first to fill the field
 * combo; when it also receives a config manager, it restores both combo positions and then saves
 * later user changes. Pressing Enter in the text box raises Query. Invalid input shows a message,
 * and GetSQL then returns "1!=1", a condition that matches no rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using MjWpfControls;
using MjLib;

namespace Garbenix.UserControls
{
    /// <summary>
    /// SearchManageBox.xaml에 대한 상호 작용 논리
    /// </summary>
    [DefaultEvent("Query")]
    public partial class SearchManageBox : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Raised when Enter is pressed in the search text box, with null for both sender and
        /// arguments.
        /// </summary>
        public event QueryEventHandler Query;
        public delegate void QueryEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 설정 파일입니다.
        /// </summary>
        private IConfigManager m_cfgFile = null;

        public SearchManageBox()
        {
            InitializeComponent();
        }

        public void Setting(ArrayList _items, int _defaultIndex, IConfigManager _cfgFile = null)
        {
            // 콤보박스 추가
            int keyIndex = _defaultIndex;
            int opIndex = 0;

            cmbSearchKey.Items.Clear();

            // Every element of _items is cast to SearchItem, so any other type throws.
            foreach (SearchItem sItem in _items)
            {
                cmbSearchKey.Items.Add(sItem);
            }

            if (_cfgFile != null)
            {
                // 설정 파일이 있을 경우 초기값 불러오기
                m_cfgFile = _cfgFile;

                string confName = this.Name + "_SelectedIndex1";

                // The stored indexes must be integer text, because Int32.Parse throws on anything
                // else. Without a config manager, the key index is _defaultIndex and the operator
                // index is 0.
                keyIndex = Int32.Parse(_cfgFile.GetValue(confName, _defaultIndex.ToString()));

                confName = this.Name + "_SelectedIndex2";

                opIndex = Int32.Parse(_cfgFile.GetValue(confName, "0"));
            }

            // Out-of-range indexes fall back to 0. A saved 7 with three items selects item 0.
            // cmbSearchOp's items are not filled here.
            if (keyIndex >= 0 && keyIndex < cmbSearchKey.Items.Count)
            {
                cmbSearchKey.SelectedIndex = keyIndex;
            }
            else
            {
                cmbSearchKey.SelectedIndex = 0;
            }

            if (opIndex >= 0 && opIndex < cmbSearchOp.Items.Count)
            {
                cmbSearchOp.SelectedIndex = opIndex;
            }
            else
            {
                cmbSearchOp.SelectedIndex = 0;
            }
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marks Enter handled so the text box does no further processing of the key.
                e.Handled = true;

                if (this.Query != null)
                {
                    this.Query(null, null);
                }
            }
        }

        private void cmbSearchKey_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing was deselected on a combo's first selection after its items were filled.
            // Skipping that event keeps restoring from writing the value back.
            if (e.RemovedItems.Count == 0) return;

            // 설정 파일을 이용할 경우 변경 설정 저장
            if (m_cfgFile != null)
            {
                m_cfgFile.SetValue(this.Name + "_SelectedIndex1", cmbSearchKey.SelectedIndex.ToString());
            }
        }

        private void cmbSearchOp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count == 0) return;

            // 설정 파일을 이용할 경우 변경 설정 저장
            if (m_cfgFile != null)
            { 
                m_cfgFile.SetValue(this.Name + "_SelectedIndex2", cmbSearchOp.SelectedIndex.ToString());
            }
        }

        public bool IsEmpty()
        {
            // Only null or empty text counts as empty; whitespace does not.
            return string.IsNullOrEmpty(txtSearch.Text);
        }

        public string GetSQL()
        {
            SearchItem sItem = (SearchItem)cmbSearchKey.SelectedItem;

            string s_field = sItem.Value;
            string sOP = cmbSearchOp.Text;
            string sSearch = txtSearch.Text;
            string sRnt = string.Empty;
            
            bool bNotFlag = false;
            string[] fields;
            int i = 0;
            // Keeps the trimmed part of the operator text before the first ':'. A text like ">= :
            // x" yields ">=". The text must contain ':', because Substring throws on the -1 from
            // IndexOf.
            sOP = sOP.Substring(0, sOP.IndexOf(":")).Trim();

            // A leading "NOT " in any case is removed, and the flag later puts NOT before the
            // whole condition.
            if (sSearch.StartsWith("NOT ", StringComparison.CurrentCultureIgnoreCase))
            {
                sSearch = sSearch.Substring(4);
                bNotFlag = true;
            }

            // Two single quotes typed as the search mean "empty value". This is allowed only with
            // = or ≠ and without NOT.
            if (sSearch.Equals("''"))
            {
                if ((sOP != "=") && (sOP != "≠"))
                {
                    MessageBox.Show(Garbenix.Properties.Resources.Str06385);
                    return "1!=1";
                }
                if (bNotFlag)
                {
                    MessageBox.Show(Garbenix.Properties.Resources.Str06386);
                    return "1!=1";
                }
                sSearch = "";
            }

            if (sItem.IsNumeric)
            {
                // Commas are removed as thousands separators, so "1,234" becomes "1234". IN keeps
                // them because there they separate the values. Only single-value operators are
                // checked for a double here; ~ and IN are checked per part in GetOPSQL.
                if (sOP != "IN") sSearch = sSearch.Replace(",", "");
                if ((sOP != "~") && (sOP != "IN"))
                {
                    double d;
                    if ((sSearch == string.Empty) || (double.TryParse(sSearch, out d) == false))
                    {
                        MessageBox.Show(Garbenix.Properties.Resources.Str06383);
                        return "1!=1";
                    }
                }
            }
            string sOpRtn = GetOPSQL(sOP, sSearch, sItem.IsNumeric);

            // GetOPSQL returns "" after showing its own message.
            if (sOpRtn.Equals("")) return "1!=1";

            // nBracket is the length of the text between the first character and the first comma.
            // For "NAME,CODE", the comma is at 4, so nBracket is 3 and the multi-field branch
            // runs.
            int nBracket = 0;
            if (s_field.IndexOf(",") > 0)
                nBracket = s_field.Substring(1, s_field.IndexOf(",") - 1).Length;
            if (nBracket == 0)
            {
                // An empty search with = matches both empty strings and NULL.
                if (sSearch.Equals("") && sOP.Equals("=")) sRnt = "(" + s_field + " = '' OR " + s_field + " IS NULL)";
                else
                {
                    if (bNotFlag) sRnt = "NOT "; else sRnt = "";
                    sRnt = sRnt + s_field + sOpRtn;
                }
            }
            else
            {
                // The same operator clause is ORed over every listed field inside one pair of
                // parentheses, and NOT applies to the whole group. "A1,B1" with *s* and "x" gives
                // "(A1 LIKE '%x%' OR B1 LIKE '%x%')".
                fields = s_field.Split(',');

                if (bNotFlag) sRnt = "NOT "; else sRnt = "";
                sRnt = sRnt + "(" + fields[0] + sOpRtn;

                if (sSearch.Equals("") && sOP.Equals("=")) sRnt = sRnt + " OR " + fields[0] + " IS NULL";

                for (i = 1; i < fields.Length; i++)
                {
                    sRnt = sRnt + " OR " + fields[i] + sOpRtn;
                    if (sSearch.Equals("") && sOP.Equals("=")) sRnt = sRnt + " OR " + fields[i] + " IS NULL";
                }
                sRnt += ")";
            }

            return sRnt;
        }

        private string GetOPSQL(string opcode, string sData, bool isNumb = false)
        {
            string sRnt = string.Empty;
            // Single quotes are doubled so the value stays inside a SQL string literal; "O'Neil"
            // becomes "O''Neil".
            string sData1 = sData.Replace("'", "''");
            string qut;
            // Numeric fields get unquoted values. The LIKE cases quote in every case.
            if (isNumb) qut = ""; else qut = "'";

            switch (opcode)
            {
                // *s* means contains, *s means ends with, s* means starts with.
                case "*s*":
                    sRnt = " LIKE '%" + sData1 + "%'";
                    break;
                case "*s":
                    sRnt = " LIKE '%" + sData1 + "'";
                    break;
                case "s*":
                    sRnt = " LIKE '" + sData1 + "%'";
                    break;
                case "=":
                    sRnt = " = " + qut + sData1 + qut;
                    break;
                case ">":
                    sRnt = " > " + qut + sData1 + qut;
                    break;
                case ">=":
                    sRnt = " >= " + qut + sData1 + qut;
                    break;
                case "<":
                    sRnt = " < " + qut + sData1 + qut;
                    break;
                case "<=":
                    sRnt = " <= " + qut + sData1 + qut;
                    break;
                case "≠":
                    sRnt = " <> " + qut + sData1 + qut;
                    break;
                case "~":
                    string[] strsep = sData1.Split('~');
                    // A range needs exactly one '~'. "10~20" splits into two parts, while
                    // "10~20~30" is rejected.
                    if (strsep.Length != 2)
                    {
                        MessageBox.Show(Garbenix.Properties.Resources.Str06390);
                        return "";
                    }

                    if (isNumb)
                    {
                        for (int ii = 0; ii < 2; ii++)
                        {
                            double d;
                            if ((strsep[ii].Equals("")) || (double.TryParse(strsep[ii], out d) == false))
                            {
                                MessageBox.Show(Garbenix.Properties.Resources.Str06389);
                                return "";
                            }
                        }
                    }
                    // Each bound is trimmed. "10 ~ 20" on a numeric field gives " BETWEEN 10 AND
                    // 20".
                    sRnt = " BETWEEN " + qut + strsep[0].Trim() + qut + " AND " + qut + strsep[1].Trim() + qut;
                    break;
                case "IN":
                    // The values are split on commas, so "a, b" on a text field gives " IN
                    // ('a','b')". For numeric fields, every part must parse, and an empty part
                    // such as "1,,2" is rejected.
                    string[] strsep1 = sData1.Split(',');

                    if (isNumb)
                    {
                        for (int ii = 0; ii < strsep1.Length; ii++)
                        {
                            double d;
                            if ((strsep1[ii].Equals("")) || (double.TryParse(strsep1[ii], out d) == false))
                            {
                                MessageBox.Show(Garbenix.Properties.Resources.Str06383);
                                return "";
                            }
                        }
                    }
                    sRnt = " IN (" + qut + strsep1[0].Trim() + qut;

                    for (int ii = 1; ii < strsep1.Length; ii++)
                    {
                        sRnt = sRnt + "," + qut + strsep1[ii].Trim() + qut;
                    }
                    sRnt += ")";
                    break;
                default:
                    // Any other operator shows a message and returns "", so GetSQL returns "1!=1".
                    MessageBox.Show("fixme");
                    break;
            }
            return sRnt;
        }

        private void txtSearch_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtSearch.SelectAll();
        }

        private void txtSearch_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 마우스를 누르면 키보드에 포커스가 지정될 때까지 기다렸다가 포커스가 지정되면 TextBox의 모든 문자 선택하기
            if (txtSearch.IsKeyboardFocusWithin == false)
            {
                txtSearch.Focus();
                // Handling the first click stops it from placing the caret, which would undo the
                // SelectAll done when focus arrives.
                e.Handled = true;
            }
        }

        public void SetEmpty()
        {
            txtSearch.Text = "";
        }

        public void SetFocusTxt()
        {
            txtSearch.Focus();
        }

        /// <summary>
        /// Describes one search field. Value is the SQL column, or a comma-separated list of
        /// columns, that GetSQL searches. Text is what the combo shows. IsNumeric switches off
        /// quoting and turns on number checks.
        /// </summary>
        public class SearchItem
        {
            private string _value;
            private string _text;
            private bool _isNumeric;

            public SearchItem(string value, string text, bool isNumeric = false)
            {
                _value = value;
                _text = text;
                _isNumeric = isNumeric;
            }

            public string Value
            {
                get
                {
                    return _value;
                }
            }

            public string Text
            {
                get
                {
                    return _text;
                }
            }

            public bool IsNumeric
            {
                get
                {
                    return _isNumeric;
                }
            }

            /// <summary>
            /// The combo displays an item through this override, so it shows Text rather than the
            /// type name.
            /// </summary>
            public override string ToString()
            {
                return _text;
            }
        }
    }
}
