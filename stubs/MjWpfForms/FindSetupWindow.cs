// Stand-in for MjWpfForms.FindSetupWindow (MjWpfForms library): the "search in which fields" setup.
// The caller adds the fields it may search; the user ticks them in a small dialog (remembered through
// the IConfigManager it was given); GetSQL builds the WHERE condition for a search text from the
// ticked fields. Plain WPF window, made anew each time it is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using MjLib;
using MjLib.DB;

namespace MjWpfForms
{
    public class FindSetupWindow
    {
        public enum OperatorType
        {
            /// <summary>필드 = '검색어'</summary>
            EQUAL,
            /// <summary>필드 LIKE '%검색어%'</summary>
            LIKE
        }

        private class FindItem
        {
            public string DbField;
            public string Caption;
            public OperatorType Operator;
            public bool IsChecked;
        }

        private const string RECENT_KEY = "RecentSetting";

        private readonly DataBaseKind m_dbKind;
        private readonly IConfigManager m_config;
        private readonly List<FindItem> m_items = new List<FindItem>();
        private Window m_window;

        public FindSetupWindow(DataBaseKind _dbKind, IConfigManager _config)
        {
            m_dbKind = _dbKind;
            m_config = _config;
        }

        /// <summary>대화상자의 소유 창.</summary>
        public Window Owner { get; set; }

        /// <summary>문자 필드를 검색 대상으로 더한다. _isChecked: 처음 선택 여부.</summary>
        public void AddA(string _dbField, string _caption, OperatorType _operator, bool _isChecked)
        {
            m_items.Add(new FindItem() { DbField = _dbField, Caption = _caption, Operator = _operator, IsChecked = _isChecked });
        }

        /// <summary>지난번 선택(체크한 항목 번호들)을 설정에서 읽는다.</summary>
        public void LoadRecentSetting()
        {
            if (m_config == null) return;
            string saved = m_config.GetValue(RECENT_KEY, DefaultSetting());
            HashSet<string> checkedIdx = new HashSet<string>(saved.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            for (int i = 0; i < m_items.Count; i++)
            {
                m_items[i].IsChecked = checkedIdx.Contains(i.ToString());
            }
        }

        private string DefaultSetting()
        {
            return string.Join(",", Enumerable.Range(0, m_items.Count).Where(i => m_items[i].IsChecked));
        }

        private void SaveRecentSetting()
        {
            if (m_config == null) return;
            m_config.SetValue(RECENT_KEY, string.Join(",", Enumerable.Range(0, m_items.Count).Where(i => m_items[i].IsChecked)));
        }

        /// <summary>선택된 검색 필드 수.</summary>
        public int SelCount()
        {
            return m_items.Count(item => item.IsChecked);
        }

        /// <summary>
        /// 선택된 필드 가운데 하나라도 검색어와 맞으면 참인 조건 ("a = 'x' OR b LIKE '%x%'").
        /// _isIgnoreSpace: 필드와 검색어의 공백을 빼고 비교한다.
        /// _isSpaceCut: 검색어를 공백으로 나눠, 낱말마다 맞아야 한다 (낱말 조건들을 AND).
        /// </summary>
        public string GetSQL(string _text, bool _isIgnoreSpace, bool _isSpaceCut)
        {
            string text = _text ?? string.Empty;
            List<string> words = new List<string>();
            if (_isSpaceCut) words.AddRange(text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            if (words.Count == 0) words.Add(text.Trim());

            List<string> wordConds = new List<string>();
            foreach (string word in words)
            {
                string w = _isIgnoreSpace ? word.Replace(" ", "") : word;
                List<string> fieldConds = new List<string>();
                foreach (FindItem item in m_items.Where(x => x.IsChecked))
                {
                    string field = _isIgnoreSpace ? "REPLACE(" + item.DbField + ", ' ', '')" : item.DbField;
                    if (item.Operator == OperatorType.EQUAL)
                        fieldConds.Add(field + " = '" + Escape(w, false) + "'");
                    else
                        fieldConds.Add(field + " LIKE '%" + Escape(w, true) + "%'");
                }
                if (fieldConds.Count > 0) wordConds.Add(string.Join(" OR ", fieldConds));
            }
            if (wordConds.Count == 0) return "1=1";
            if (wordConds.Count == 1) return wordConds[0];
            return "(" + string.Join(") AND (", wordConds) + ")";
        }

        /// <summary>SQL 문자열 안에 넣을 수 있게 바꾼다 (MySQL). LIKE 이면 %, _ 도 글자 그대로.</summary>
        private string Escape(string _value, bool _isLike)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in _value)
            {
                switch (ch)
                {
                    case '\\': sb.Append(_isLike ? "\\\\\\\\" : "\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\0': sb.Append("\\0"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\x1a': sb.Append("\\Z"); break;
                    case '%': sb.Append(_isLike ? "\\%" : "%"); break;
                    case '_': sb.Append(_isLike ? "\\_" : "_"); break;
                    default: sb.Append(ch); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>_anchor 단추 아래에 검색 필드 선택 창을 띄운다. 확인하면 선택을 저장한다.</summary>
        public bool? ShowDialog(Button _anchor)
        {
            StackPanel panel = new StackPanel() { Margin = new Thickness(10) };
            List<CheckBox> checks = new List<CheckBox>();
            foreach (FindItem item in m_items)
            {
                CheckBox chk = new CheckBox() { Content = item.Caption, IsChecked = item.IsChecked, Margin = new Thickness(2) };
                checks.Add(chk);
                panel.Children.Add(chk);
            }
            StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            Button btnOk = new Button() { Content = "확인", Width = 70, IsDefault = true, Margin = new Thickness(0, 0, 4, 0) };
            Button btnCancel = new Button() { Content = "취소", Width = 70, IsCancel = true };
            buttons.Children.Add(btnOk);
            buttons.Children.Add(btnCancel);
            panel.Children.Add(buttons);

            m_window = new Window()
            {
                Content = panel,
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false
            };
            Window owner = Owner ?? (_anchor != null ? Window.GetWindow(_anchor) : null);
            if (owner != null && owner.IsVisible) m_window.Owner = owner;
            if (_anchor != null && _anchor.IsVisible)
            {
                Point pt = _anchor.PointToScreen(new Point(0, _anchor.ActualHeight));
                PresentationSource source = PresentationSource.FromVisual(_anchor);
                if (source != null && source.CompositionTarget != null) pt = source.CompositionTarget.TransformFromDevice.Transform(pt);
                m_window.WindowStartupLocation = WindowStartupLocation.Manual;
                m_window.Left = pt.X;
                m_window.Top = pt.Y;
            }
            else
            {
                m_window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            Window win = m_window;
            btnOk.Click += (s, e) => { win.DialogResult = true; };

            bool? result = m_window.ShowDialog();
            m_window = null;
            if (result == true)
            {
                for (int i = 0; i < m_items.Count; i++) m_items[i].IsChecked = checks[i].IsChecked == true;
                SaveRecentSetting();
            }
            return result;
        }

        /// <summary>열려 있으면 닫는다.</summary>
        public void Close()
        {
            if (m_window != null) m_window.Close();
            m_window = null;
        }
    }
}
